/*
 * Plays telephony tones from resources in a loop. It remembers which tone is playing, so asking
 * for the same tone again does not restart it. Nothing plays while the PlayTelephoneSounds setting
 * is off.
 */
using jalsaRen.Resources;
using System.Media;

namespace jalsaRen.Core.GUI.Telephony
{
    public class TelephonySoundPlayer : SoundPlayer
    {
        private string soundPlaying;

        public void Stop()
        {
            // The remembered tone is cleared so that the next request, even for the same tone,
            // starts playing again.
            this.soundPlaying = null;
            base.Stop();
        }

        public void PlayRingoutTone()
        {
            this.Play("TelephonyRingoutTone");
        }

        public void PlayDialingTone()
        {
            this.Play("TelephonyRingbackTone");
        }

        public void PlayBusyTone()
        {
            this.Play("TelephonyBusySignal");
        }

        public void PlayNoCircuitTone()
        {
            this.Play("TelephonyNoCircuit");
        }

        private void Play(string resourceName)
        {
            if (!ApplicationSettings.PlayTelephoneSounds)
            {
                return;
            }

            // Repeating a request for the playing tone is ignored, so the loop is not restarted
            // from the beginning.
            if (resourceName == this.soundPlaying)
            {
                return;
            }

            this.Stream = ResourceManager.Instance.GetSound(resourceName);
            this.soundPlaying = resourceName;

            // The tone loops until Stop is called or another tone replaces it.
            this.PlayLooping();
        }
    }
}
