/*
 * When executed, the command builds the task list through TaskModel and routes plant, harvest,
 * ad-complete and clear-all events into task progress or a reset. Plant and harvest pass the
 * event's data as the task tag, while ad-complete uses its own event name as the tag.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Task
{
    public class TaskCommand : EventCommand
    {
        public const string PlantPlant = "TaskCommand_PlantPlant";
        public const string HarvestPlant = "TaskCommand_HarvestPlant";
        public const string ADComplete = "TaskCommand_ADComplete";
        public const string ClearAllTask = "TaskCommand_ClearAllTask";

        [Inject]
        public TaskModel taskModel { get; set; }

        public override void Execute()
        {
            // Retain keeps the command from being released after Execute, so the listeners added
            // below stay attached.
            Retain();
            taskModel.InitAllTask(this);

            dispatcher.AddListener(PlantPlant, PlantPlantFunction);
            dispatcher.AddListener(ADComplete, ADCompleteFucntion);
            dispatcher.AddListener(ClearAllTask, ClearAllTaskProgessRequest);
            dispatcher.AddListener(HarvestPlant, HarvestPlantFunciton);
        }

        private void PlantPlantFunction(IEvent data)
        {
            taskModel.TaskProgessCheckRequest(data.data, 1);
        }

        private void HarvestPlantFunciton(IEvent data)
        {
            taskModel.TaskProgessCheckRequest(data.data, 1);
        }

        private void ADCompleteFucntion(IEvent data)
        {
            taskModel.TaskProgessCheckRequest(ADComplete, 1);
        }

        private void ClearAllTaskProgessRequest()
        {
            taskModel.ClearAllTask();
        }
    }
}
