/*
 * Holds the task list and a map from each task tag to the ProgressAction delegates of the tasks
 * carrying that tag. InitAllTask fills the list and registers each task. TaskProgessCheckRequest
 * then forwards progress to every task under a tag, and an unknown tag does nothing. Rewards and
 * resets act on a given task or on the first task whose tag matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Task
{
    public class TaskModel
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public List<Task> taskList = new List<Task>();

        //Action<double> 完成进度数
        private Dictionary<object, List<Action<double>>> TaskCallBackDic = new Dictionary<object, List<Action<double>>>();

        /// <summary>
        /// Tasks are appended, not replaced, so a second call adds another test task and a second
        /// set of delegates, and each event then adds progress twice.
        /// </summary>
        public void InitAllTask(TaskCommand tc)
        {
            InitTestTask();

            foreach (var item in taskList)
            {
                AddTaskCallBack(item);
            }
        }

        public void AddTaskCallBack(Task task)
        {
            // Keys are objects, but string overrides Equals and GetHashCode, so a string tag from
            // an event matches TaskTag by value.
            if (TaskCallBackDic.ContainsKey(task.TaskTag))
            {
                TaskCallBackDic[task.TaskTag].Add(task.ProgressAction);
            }
            else
            {
                List<Action<double>> list = new List<Action<double>>();
                list.Add(task.ProgressAction);

                TaskCallBackDic.Add(task.TaskTag, list);
            }
        }

        public void TaskProgessCheckRequest(object taskTag, double progress)
        {
            if (TaskCallBackDic.ContainsKey(taskTag))
            {
                foreach (var item in TaskCallBackDic[taskTag])
                {
                    item.Invoke(progress);
                }
            }
        }

        public void GetTaskReward(Task task)
        {
            task.GetRewardSuccess();
        }

        public void GetTaskReward(object taskTag)
        {
            // The cast throws if taskTag is not a string; when no task matches, task is null and
            // nothing happens.
            Task task = taskList.Where(i => i.TaskTag == (string)taskTag).FirstOrDefault();
            task?.GetRewardSuccess();
        }

        public void ClearAllTask()
        {
            foreach (var item in taskList)
            {
                item.ClearTask();
            }
        }

        public void ClearTask(Task task)
        {
            task.ClearTask();
        }

        public void ClearTask(object taskTag)
        {
            Task task = taskList.Where(i => i.TaskTag == (string)taskTag).FirstOrDefault();
            task?.ClearTask();
        }

        #region 初始化任务列表

        private void InitTestTask() {
            Task t = new Task();
            t.taskName="测试用任务_记录生长测试用view生长成功次数";
            // With a target of 2 and each event adding 1, this task completes on the second event
            // tagged Harvest_testPlant_10.
            t.targetProgress = 2;
            t.currentProgress = 0;
            t.TaskTag = "Harvest_testPlant_10";
            t.TaskCopmleteCallBack = TestTaskCompleteCallBack;
            taskList.Add(t);
        }
        private void TestTaskCompleteCallBack(object obj){
            
        }


        #endregion
    }
}
