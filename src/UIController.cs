/*
 * Drives the app's screens. It sets frame pacing, starts the Facebook SDK, then opens the main
 * menu after one second. Each UI method takes an open flag: opening turns on the screen's objects
 * and fires the "Entry" animator trigger, while closing only fires "Exit" and leaves the objects
 * active. Opening the level picker also refreshes its scroll cells.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

using SG;

public class UIController : MonoBehaviour {

    public LoopVerticalScrollRect m_scrollController;
    public GameObject m_mainMenu;
    public Animator m_animationMenu;
    public GameObject m_selectLevel;
    public Animator m_animationSelect;
    public GameObject m_gameUI;
    public GameObject m_gameScreen;
    public Animator m_animationGameUI;
    public Animator m_animationGame;
    public GameObject m_gameResults;
    public Animator m_animationGameResults;

    private void Awake()
    {
        // With vSync off, targetFrameRate decides the frame rate. Zero queued frames keeps the CPU
        // from running frames ahead of the GPU.
        Application.targetFrameRate = 60;
        QualitySettings.maxQueuedFrames = 0;
        QualitySettings.vSyncCount = 0;
        FB.Init();
        StartCoroutine(StartApp());
    }

    IEnumerator StartApp()
    {
        yield return new WaitForSeconds(1f);
        UIMainMenu(true);
    }

    public void UIMainMenu(bool open)
    {
        if (open)
        {
            m_mainMenu.SetActive(true);
            m_animationMenu.SetTrigger("Entry");
        }
        else
        {
            m_animationMenu.SetTrigger("Exit");
        }
    }

    public void UISelecLevel(bool open)
    {
        if (open)
        {
            m_selectLevel.SetActive(true);
            m_animationSelect.SetTrigger("Entry");
            // Redraws the visible cells so their lock states come from the current level data.
            m_scrollController.RefreshCells();
        }
        else
        {
            m_animationSelect.SetTrigger("Exit");
        }
    }

    public void UIGame(bool open)
    {
        if (open)
        {
            // The shared parent is turned on first, because the game UI cannot show under an
            // inactive parent.
            m_gameUI.transform.parent.gameObject.SetActive(true);
            m_gameUI.SetActive(true);
            m_gameScreen.SetActive(true);
            m_animationGameUI.SetTrigger("Entry");
            m_animationGame.SetTrigger("Entry");
        }
        else
        {
            m_animationGameUI.SetTrigger("Exit");
            m_animationGame.SetTrigger("Exit");
        }
    }

    public void UIGameResult(bool open)
    {
        if (open)
        {
            m_gameResults.SetActive(true);
            m_animationGameResults.SetTrigger("Entry");
        }
        else
        {
            m_animationGameResults.SetTrigger("Exit");
        }
    }
}
