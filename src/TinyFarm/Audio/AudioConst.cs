/*
 * Holds a string constant naming the button sound.
 */
namespace TinyFarm.Audio
{
    public class AudioConst
    {
        public const string ButtonSound = "AudioConst_ButtonSound";
    }
}
