/*
 * Exposes three sound triggers for the logo sequence, each forwarding to one AudioManager sound.
 */
using UnityEngine;

public class LogoGame : MonoBehaviour
{
    
    public void PlayAudioWooshLogo()
    {
        AudioManager.Instance.PlayBowWooshAudio();
    }

    public void PlayAudioWooshBackground()
    {
        AudioManager.Instance.PlayWoosh();
    }

    public void PlayAudioShowTextGame()
    {
        AudioManager.Instance.PlayImpactLogoAudio();
    }
}
