/*
 * Any frame with MainAudioSolo set or either source playing restarts the silence timer.
 * SecondAudioSource therefore plays after SecondAudioDelay quiet seconds, and again each time it
 * has been silent that long.
 */
using UnityEngine;

// 메인 카메라의 배경음 : 메인 BGM이 멈추면 SecondAudioDelay 뒤에 두번째(FX) 소리를 튼다.
public class MainSoundControl : MonoBehaviour
{
    public AudioSource MainAudioSource;
    public AudioSource SecondAudioSource;
    public bool MainAudioSolo;
    public float SecondAudioDelay;

    private float QuietTime;

    void Update()
    {
        if (MainAudioSolo || MainAudioSource.isPlaying || SecondAudioSource.isPlaying)
        {
            QuietTime = Time.time;
            return;
        }
        if (Time.time - QuietTime >= SecondAudioDelay)
        {
            SecondAudioSource.Play();
        }
    }
}
