/*
 * A persistent singleton that slowly accrues fractional energy and grants it to the player one
 * unit at a time. Awake restores the saved fraction, then waits for the player before starting the
 * tick loop; pause and quit store the fraction under DELTA_ENRG.
 */
using UnityEngine;
using System.Collections;

public class EnergyCounter : Singleton<EnergyCounter>
{
    private float deltaEnergy;

    /// <summary>
    /// Static, so only the first instance survives; later copies destroy themselves in Awake.
    /// </summary>
    static bool mStarted = false;

    public float DeltaEnergy
    {
        get
        {
            // Hands out the whole part and keeps the remainder: 2.7 returns 2 and leaves 0.7, so
            // each read consumes what it returns.
            float fraction = deltaEnergy % 1;
            int result = (int)(deltaEnergy - fraction);
            deltaEnergy = fraction;
            return result;
        }
        set
        {
            this.deltaEnergy = value;
        }
    }

    void Awake()
    {
        if (!mStarted)
        {
            mStarted = true;
            DontDestroyOnLoad(gameObject);
            GetDelta();
            StartCoroutine(WaitAndStart());
        }else
        {
            Destroy(gameObject);
            return;
        }
    }

    IEnumerator cor_deltaTime()
    {
        while (true)
        {
            // Each tick adds 0.01; only the wait varies: 1.23 s or 0.9 s with a matching active
            // bonus, and 1.8 s otherwise. At 1.8 s it takes about 100 ticks, roughly three
            // minutes, to pass 1.
            if (PlayerBonusAPI.hasActiveBonus("B00008"))
            {
                yield return new WaitForSeconds(1.23f);
                deltaEnergy += 0.01f;
            }
            else if (PlayerBonusAPI.hasActiveBonus("B00009"))
            {
                yield return new WaitForSeconds(0.9f);
                deltaEnergy += 0.01f;
            }
            else
            {
                yield return new WaitForSeconds(1.8f);
                deltaEnergy += 0.01f;
            }
            if (deltaEnergy > 1)
            {
                // Above 2 the accumulator is discarded without a grant; between 1 and 2 one energy
                // is added, then the accumulator resets and the game is saved.
                if(deltaEnergy > 2)
                {
                    Debug.LogError("perebor");
                    deltaEnergy = 0;
                }
                else
                {
                    Debug.Log("addEnergy");
                    GS.Player.AddEnergy((int)deltaEnergy);
                    deltaEnergy = 0;
                    LocalSaver.save();
                }
            }
        }
    }

    public void StartTimer()
    {
        // Started by name so StopTimer can stop it with StopCoroutine(string).
        StartCoroutine("cor_deltaTime");
    }

    public void StopTimer()
    {
        Debug.Log("Tree Timer stopped");
        StopCoroutine("cor_deltaTime");
    }

    IEnumerator WaitAndStart()
    {
        yield return new WaitForSeconds(1.0f);
        if (GS.Player != null)
        {
            if ((int)(GS.Player.CurTime - GS.Player.LastAccess) > 0)
            {
            }
            StartTimer();
        }
        else
        {
            StartCoroutine(WaitAndStart());
        }
    }

    private void GetDelta()
    {
        if (PlayerPrefs.HasKey("DELTA_ENRG"))
        {
            deltaEnergy = PlayerPrefs.GetFloat("DELTA_ENRG");
        }
        else
        {
            PlayerPrefs.SetFloat("DELTA_ENRG", 0);
            deltaEnergy = 0;
        }
    }
    private void SaveDelta()
    {
        PlayerPrefs.SetFloat("DELTA_ENRG",deltaEnergy);
    }
    void OnApplicationPause(bool status)
    {
        if (status)
        {
            SaveDelta();
            Debug.Log("PAUSE DELTA SAVED");
        }
        if (!status)
        {
            GetDelta();
            Debug.Log("PAUSE OFF DELTA GOT");
        }
    }
    void OnApplicationQuit()
    {
        SaveDelta();
        Debug.Log("EXIT DELTA SAVED");
    }
}
