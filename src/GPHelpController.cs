/*
 * Shows and hides a help dialog with show and hide animations, and swaps the help and close
 * buttons once each animation has had time to finish. isHelpShow decides which way the next click
 * goes.
 */
using UnityEngine;


public class GPHelpController : MonoBehaviour
{


    public bool isHelpShow;
    public GameObject HelpMenu;
    public GameObject HelpBtn;
    public GameObject CloseBtn;

    // Use this for initialization
    void Start()
    {

        HelpMenuShow();
        HelpMenuappear();

    }

    public void HelpClick()
    {

        // Clicks are ignored while an animation plays. Both delays use the length of the
        // component's default clip, not of the clip just played.
        if (!HelpMenu.GetComponent<Animation>().isPlaying)
        {

            if (isHelpShow)
            {
                isHelpShow = false;
                HelpMenu.GetComponent<Animation>().Play("DialogAnimHide");
                Invoke("HelpMenuHide", HelpMenu.GetComponent<Animation>().clip.length);
            }
            else
            {
                HelpMenuShow();
            }
        }

    }
    public void HelpMenuShow()
    {
        isHelpShow = true;
        HelpMenu.SetActive(true);
        HelpMenu.GetComponent<Animation>().Play("DialogAnimShow");
        Invoke("HelpMenuappear", HelpMenu.GetComponent<Animation>().clip.length);
    }

    public void HelpMenuappear()
    {
        HelpBtn.SetActive(false);
        CloseBtn.SetActive(true);
        HelpMenu.SetActive(true);
    }

    public void HelpMenuHide()
    {
        HelpMenu.SetActive(false);
        HelpBtn.SetActive(true);
        CloseBtn.SetActive(false);
    }





}
