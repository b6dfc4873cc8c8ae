/*
 * Connects the AudioPlayer view to app-wide audio events: on registration it initialises the view,
 * which may start the music, then routes the BGM play and stop, button, harvest, reward and plant
 * sound events to the matching view methods.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace TinyFarm.Audio
{
    public class AudioMediator : EventMediator
    {
        [Inject] public AudioPlayer view { get; set; }

        public override void OnRegister()
        {
            view.Init();
            // Handlers with no IEvent parameter use the no-argument listener form, so any payload
            // sent with these events is ignored.
            dispatcher.AddListener(FarmEventType.AudioPlayBGM, OnPlayBGM);
            dispatcher.AddListener(FarmEventType.AudioStopBGM, OnStopBGM);
            dispatcher.AddListener(FarmEventType.AudioPlayBtnSound, OnBtnSound);
            dispatcher.AddListener(FarmEventType.AudioPlayHarvestSound, OnHarvestSound);
            dispatcher.AddListener(FarmEventType.AudioPlayGetRewardSound, OnyGetRewardSound);
            dispatcher.AddListener(FarmEventType.AudioPlayPlantSound, OnPlantSound);
            dispatcher.AddListener(FarmEventType.AudioPlayEffect, OnSoundEffect);
        }
        
        private void OnPlayBGM()
        {
            view.PlayBGM();
        }

        private void OnStopBGM()
        {
            view.StopBGM();
        }
        
        private void OnSoundEffect(IEvent data)
        {
        }

        private void OnBtnSound()
        {
            view.PlayButtonAudio();
        }

        /// <summary>
        /// Harvest plays the plant clip and then the reward clip; see AudioPlayer.PlayHarvest.
        /// </summary>
        private void OnHarvestSound()
        {
            view.PlayHarvest();
        }
    
        private void OnyGetRewardSound()
        {
            view.PlayGetReward();
        }

        private void OnPlantSound()
        {
            view.PlayPlant();
        }
    }
}
