/*
 * Plays the player's sound effects and level music, and passes loud footsteps on to monsters.
 * Monsters subscribe through SubscribeMonsterEars. PlayFootStep alternates feet, avoids repeating
 * the previous clip, and raises the event when the volume is above 0.5. Game-over audio is two
 * clips, with Update starting the second one second after the first.
 */
using System.Linq;
using UnityEngine;

public class PlayerAudio : MonoBehaviour
{
    static PlayerAudio _instance;
    public static PlayerAudio Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerAudio>();
            }
            return _instance;
        }
    }
    delegate void LoudStep();
    /// <summary>
    /// A private event, so monsters can join only through SubscribeMonsterEars.
    /// </summary>
    event LoudStep NotifyLoudStep;

    [Header("ManAudios")]
    public AudioSource keyPickUp;
    public AudioSource hideout;

    [Header("Footsteps")]
    public AudioSource footLeft;
    public AudioSource footRight;
    public AudioClip[] footstepsNormal;

    [Header("GameOverSounds")]
    public AudioSource gameOverSounds;
    public AudioClip gameOver1;
    public AudioClip gameOver2;
    public AudioClip levelComplete;
    public AudioClip gameComplete;

    [Header("BoosterAudios")]
    public AudioSource[] boosterAudios;
    public AudioSource boosterEnd;

    [Header("Music")]
    public AudioSource music;
    public AudioClip levels_1_2;
    public AudioClip level_3;

    /// <summary>
    /// Delay before the second game-over clip; it counts down only while positive.
    /// </summary>
    float gameOverTimer;

    AudioClip prevStepClip;
    AudioSource prevFoot;

    public void SubscribeMonsterEars(MonsterMind monster)
    {
        NotifyLoudStep += monster.NoticeSound;
    }

    void Start()
    {
        music.clip = GameManager.Instance.gameLevel != 3 ? levels_1_2 : level_3;
        music.Play();
    }

    private void Update()
    {
        if (gameOverTimer > 0)
        {
            gameOverTimer -= Time.deltaTime;
            if (gameOverTimer <= 0f)
            {
                if (gameOverSounds.isPlaying)
                {
                    gameOverSounds.Stop();
                }
                gameOverSounds.PlayOneShot(gameOver2);
            }
        }
    }

    public void PlayGameOver()
    {
        if (gameOverSounds.isPlaying)
        {
            gameOverSounds.Stop();
        }
        gameOverSounds.PlayOneShot(gameOver1);
        gameOverTimer = 1f;
    }

    public void PlayLevelComplete()
    {
        if (gameOverSounds.isPlaying)
        {
            gameOverSounds.Stop();
        }
        gameOverSounds.PlayOneShot(GameManager.Instance.gameLevel != 3 ? levelComplete : gameComplete);
        // Zeroing the timer cancels a pending second game-over clip.
        gameOverTimer = 0;
    }

    public void PlayBooster(int index)
    {
        if (boosterAudios[index].isPlaying)
        {
            boosterAudios[index].Stop();
        }
        boosterAudios[index].Play();
    }

    public void PlayBoosterEnd()
    {
        if (boosterEnd.isPlaying)
        {
            boosterEnd.Stop();
        }
        boosterEnd.Play();
    }

    public void PlayKeyPickUp()
    {
        if (keyPickUp.isPlaying)
        {
            keyPickUp.Stop();
        }
        keyPickUp.Play();
    }

    public void PlayHideout()
    {
        if (hideout.isPlaying)
        {
            hideout.Stop();
        }
        hideout.Play();
    }

    public void PlayFootStep(float volume)
    {
        // The silent booster returns before anything else, so muted steps also go unheard by
        // monsters.
        if (PlayerBoosters.Instance.silent_on)
        {
            return;
        }
        // The first step, with no previous foot yet, uses footLeft, and feet alternate after that.
        AudioSource currentFoot = footLeft == prevFoot ? footRight : footLeft;
        // Shuffles the clips and takes the first one that differs from the previous step.
        AudioClip randomStep = footstepsNormal.OrderBy(random => UnityEngine.Random.Range(0f, 1f)).First((f)=>f != prevStepClip);

        if (currentFoot.isPlaying)
        {
            currentFoot.Stop();
        }
        currentFoot.PlayOneShot(randomStep, volume);

        // Only steps louder than 0.5 alert monsters, and each monster then applies its own
        // distance check.
        if (volume > 0.5f)
        {
            NotifyLoudStep?.Invoke();
        }

        prevFoot = currentFoot;
        prevStepClip = randomStep;
    }
}
