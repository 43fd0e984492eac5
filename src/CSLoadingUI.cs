/*
 * Animates a loading label while its game object is active: Show starts a half-second repeating
 * call that cycles the label from zero to four trailing dots.
 */
using UnityEngine;

public class CSLoadingUI : MonoBehaviour
{
    int dotStep = 0;
    public UILabel loading;
    void Awake(){

    }

    public bool IsShowing(){
        return gameObject.activeSelf;
    }

    public void Show(){
        gameObject.SetActive (true);
        // Cancelling first keeps repeated Show calls from stacking timers that would advance the
        // dots faster.
        CancelInvoke ("ChangeLabel");
        // Zero delay updates the label at once; on a fresh component dotStep becomes 1, so
        // "Loading." appears first.
        InvokeRepeating ("ChangeLabel", 0.0f, 0.5f);
    }

    void ChangeLabel(){
        dotStep++;
        // dotStep is never reset, so each Show resumes the dot cycle where it stopped.
        switch (dotStep % 5) {
            case 0:
                loading.text = "Loading";
                break;
            case 1:
                loading.text = "Loading.";
                break;
            case 2:
                loading.text = "Loading..";
                break;
            case 3:
                loading.text = "Loading...";
                break;
            case 4:
                loading.text = "Loading....";
                break;
        }
    }

    public void Hide(){
        gameObject.SetActive (false);
    }

}
