/*
 * Makes a lamp flicker. It stays dark for 10–40 seconds, then plays a burst of 3–5 on/off sparkles
 * lasting 2–5 seconds in all, then goes dark again. uniTimer is the countdown for both phases, and
 * isBlinking decides which one it is timing.
 */
using UnityEngine;

public class LampLight : MonoBehaviour {
    public Light targetLight;
    public Renderer lampRenderer;
    public Material lampOn;
    public Material lampOff;

    private bool isBlinking;

    private const float MIN_TIME_OFF = 10.0f;
    private const float MAX_TIME_OFF = 40.0f;

    private const float MIN_TIME_TOTAL_BLINK = 2.0f;
    private const float MAX_TIME_TOTAL_BLINK = 5.0f;

    private const int MIN_SPARKLE_AMOUNT = 3;
    private const int MAX_SPARKLE_AMOUNT = 6;

    private float[] oneSparkle;
    private float[] initSparkle;
    private int currentSparkle;

    private float uniTimer;

    void OnEnable() {
        lampRenderer.material = lampOff;
        targetLight.enabled = false;
        isBlinking = false;
        uniTimer = Random.Range(MIN_TIME_OFF, MAX_TIME_OFF);
    }
    
    void Update () {
        if(isBlinking == false) {
            uniTimer -= Time.deltaTime;
            if(uniTimer < 0.0f) {
                isBlinking = true;
                float timer = Random.Range(MIN_TIME_TOTAL_BLINK, MAX_TIME_TOTAL_BLINK);
                // The integer overload excludes the maximum, so this gives 3, 4 or 5.
                int sparkleAmount = Random.Range(MIN_SPARKLE_AMOUNT, MAX_SPARKLE_AMOUNT);

                oneSparkle = new float[sparkleAmount];
                initSparkle = new float[sparkleAmount];

                for(int i = 0; i < sparkleAmount; i++) {
                    if(i + 1 == sparkleAmount) {
                        oneSparkle[i] = timer;
                    }
                    else {
                        // Each slice takes the remaining time divided by the remaining sparkles,
                        // jittered by up to 20%, and the last slice takes what is left; 3 s over 3
                        // sparkles with factors 1.0 and 1.1 gives 1.0, 1.1 and 0.9 s.
                        float timeToSubstract = (timer / (sparkleAmount - i)) * Random.Range(0.8f, 1.2f);
                        timer -= timeToSubstract;
                        oneSparkle[i] = timeToSubstract;
                    }
                    // The first 40–80% of each slice is lit and the rest is dark.
                    initSparkle[i] = oneSparkle[i] * Random.Range(0.4f, 0.8f);
                }

                currentSparkle = 0;
                uniTimer = initSparkle[currentSparkle];
            }
        }
        else {
            targetLight.enabled = uniTimer > 0.0f;
            lampRenderer.material = uniTimer > 0.0f ? lampOn : lampOff;
            uniTimer -= Time.deltaTime;

            // The countdown starts at the lit time and runs past zero into the dark part. A slice
            // ends once the timer has fallen by the whole slice: a 1.0 s slice lit for 0.6 s ends
            // at -0.4.
            if(uniTimer < (initSparkle[currentSparkle] - oneSparkle[currentSparkle])) {
                if(currentSparkle + 1 == oneSparkle.Length) {
                    targetLight.enabled = false;
                    lampRenderer.material = lampOff;
                    isBlinking = false;
                    uniTimer = Random.Range(MIN_TIME_OFF, MAX_TIME_OFF);

                }
                else {
                    currentSparkle++;
                    uniTimer = initSparkle[currentSparkle];
                }
            }
        }
    }
}
