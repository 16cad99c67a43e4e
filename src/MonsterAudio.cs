/*
 * Plays monster footsteps that never repeat the clip played just before. Every several steps it
 * also plays a moan from the mouth source.
 */
using System.Linq;
using UnityEngine;
 
public class MonsterAudio : MonoBehaviour
{
    public bool isBigMonster;
 
    public AudioSource footstep;
    public AudioClip[] footstepsNormal;
    public AudioClip[] footstepsBig;
    private AudioClip prevStepClip;
 
    public AudioSource mouth;
    public AudioClip moanSound;
    public AudioClip moanSoundAlt;
 
    public bool doesMoanOften;
 
    private int stepsToNextMoan;
 
    void Awake()
    {
        // The integer ranges exclude the maximum, so there are 7–10 steps between moans when
        // doesMoanOften is set and 12–15 otherwise.
        stepsToNextMoan = doesMoanOften ? UnityEngine.Random.Range(7, 11) : UnityEngine.Random.Range(12, 16);
    }
 
    void Moan()
    {
        stepsToNextMoan--;
        if(stepsToNextMoan == 0) {
            // When an alternate clip is set, each of the two clips has even odds.
            AudioClip clipToPlay = moanSoundAlt != null && UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f ? moanSoundAlt : moanSound;
            if(mouth.isPlaying) mouth.Stop();
            mouth.PlayOneShot(clipToPlay);
            stepsToNextMoan = doesMoanOften ? UnityEngine.Random.Range(7, 11) : UnityEngine.Random.Range(12, 16);
        }
    }
 
    public void PlayFootStep()
    {
        AudioClip[] stepsType = isBigMonster ? footstepsBig : footstepsNormal;

        // The chosen array needs a clip other than the one played last, or First throws.
        AudioClip clipToPlay = stepsType.OrderBy(random => Random.Range(0.0f, 1.0f)).First(f => f != prevStepClip);
        if(footstep.isPlaying) footstep.Stop();
        footstep.PlayOneShot(clipToPlay);
 
        Moan();
 
        prevStepClip = clipToPlay;
    }
}
