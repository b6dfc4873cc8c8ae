/*
 * Prepares daily crop reminder times on iPhone only. When the app pauses, it runs
 * NotificationClean and then PushNotice, which asks for reminders at 12:00 and 20:00. When the app
 * resumes, it calls CleanNotification.
 */
using System;
using UnityEngine;


namespace Commons
{
    public class NotificationMessage : MonoBehaviour
    {
        private static NotificationMessage _instance;

        public void AddNotificationMessage(string title, string message, int hour, bool isRepeatDay)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer) { return; }

            int year, month, day;
            year = DateTime.Now.Year;
            month = DateTime.Now.Month;
            day = DateTime.Now.Day;

            // The hour must be 0–23 or the DateTime constructor throws. For example, at 15:30 with
            // hour 12, newDate is today at 12:00, and the overload below moves it to tomorrow at
            // 12:00 because isRepeatDay is true.
            DateTime newDate = new DateTime(year, month, day, hour, 0, 0);
            AddNotificationMessage(title, message, newDate, isRepeatDay);
        }
    
        public void AddNotificationMessage(string title, string message, DateTime newDate,bool isRepeatDay)
        {
    
                if(Application.platform != RuntimePlatform.IPhonePlayer) { return; }
            
            // Only a repeating time that is now or earlier moves forward one day; a non-repeating
            // past time stays as given.
            if (isRepeatDay && newDate <= DateTime.Now)
            {
                newDate = newDate.AddDays(1.0);
            }
        }

        void Awake()
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer) { return; }
            DontDestroyOnLoad(this.gameObject);
            // On other platforms Awake returns first, so Instance stays null there; on iPhone the
            // first object to wake becomes Instance.
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void PushNotice()
        {
            AddNotificationMessage("", "农田里的作物成熟了，快来收获吧~！", 12, true);
            AddNotificationMessage("", "农田里的作物成熟了，快来收获吧~！", 20, true);
        }

        void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                NotificationClean();
                PushNotice();
            }
            else
            {
                CleanNotification();
            }
        }

        public static NotificationMessage Instance { get { return _instance; } }

        public void CleanNotification()
        {
        }

        public void WaitOneFrameClear()
        {
        }


        public void NotificationClean()
        {
        }
    
    }
}
