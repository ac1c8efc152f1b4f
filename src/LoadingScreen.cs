/*
 * Shows loading progress in percent on a progress bar. SetProgress stores the percent and sets the
 * bar to percent/100 (45 gives 0.45), and Increment adds one percent.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
    public UIProgressBar progressBar;
    private int curProgress;

    public void SetProgress(int percent)
    {
        curProgress = percent;

        float val = percent / 100f;
        progressBar.Value = val;
    }

    public int GetProgress()
    {
        return curProgress;
    }

    public void Increment()
    {
        SetProgress(GetProgress() + 1);
    }
}
