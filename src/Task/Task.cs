/*
 * Tracks one task's progress toward a target along with its reward state. ProgressAction adds
 * progress and, on reaching the target, marks the task complete, sets RewardState to 1 and fires
 * TaskCopmleteCallBack. After the reward is claimed, further progress is ignored until ClearTask.
 */
using System;
using UnityEngine;

namespace Task
{
    public class Task : MonoBehaviour
    {
        public string taskName { get; set; }

        public double currentProgress { get; set; }

        public double targetProgress { get; set; }

        public string taskEventType { get; set; }

        public Action<object> TaskCopmleteCallBack;

        public virtual void ProgressAction(double progress)
        {
            if (RewardState == -1) {
                return;
            }

            currentProgress += progress;

            //如果任务已经完成过了
            if (taskComplete)
            {
                // A negative step that drops below the target undoes completion and resets
                // RewardState to 0, so the callback fires again on the next crossing.
                if (currentProgress < targetProgress)
                {
                    taskComplete = false;
                    RewardState = 0;
                }
            }
            else
            {
                if (currentProgress >= targetProgress)
                {
                    taskComplete = true;
                    RewardState = 1;
                    TaskCopmleteCallBack?.Invoke(null);
                }
            }
        }

        public void ClearTask()
        {
            currentProgress = 0;
            taskComplete = false;
            RewardState = 0;
        }

        /// <summary>
        /// 任务唯一标志
        /// </summary>
        public string TaskTag { get; set; }

        /// <summary>
        /// 领取奖励状态  0--没完成   1--完成，没领取   -1--完成，领取
        /// </summary>
        public int RewardState { get; private set; }

        public bool taskComplete { get; set; }

        public void GetRewardSuccess()
        {
            RewardState = -1;
        }
    }
}
