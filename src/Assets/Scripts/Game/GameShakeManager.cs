/*
 * Lets the player shake the popcorn by touching while a fill awaits detection, at most MaxShakes
 * times per fill-evaluation state, and sometimes shows a shake hint message when that wait begins.
 */
using System;
using Assets.Scripts.GameMessageUtils;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
  internal class GameShakeManager : MonoBehaviour
  {
    public int MaxShakes = 2;

    public PopcornShaker PopcornShaker;
    public FillEvaluationManager FillEvaluationManager;
    public TouchDetector TouchDetector;
    public GameMessageBase ShakeMsgPrefab;
    [Range(0, 1)]
    public float ShakeMsgChance = 0.3f;

    private int _shakesCounter;
    private GameMessageManager _messageManager;

    public void Awake()
    {
      _messageManager = FindObjectOfType<GameMessageManager>();
      // Without a message manager the object deactivates, so Start never runs and no events are
      // subscribed.
      if (_messageManager == null)
      {
        gameObject.SetActive(false);
      }
    }

    public void Start()
    {
      TouchDetector.TouchStarted += TouchDetectorOnTouchStarted;
      FillEvaluationManager.StateChanged += FillEvaluationManagerOnStateChanged;
    }

    private void FillEvaluationManagerOnStateChanged(object sender, EventArgs eventArgs)
    {
      // Every state change resets the count; with ShakeMsgChance 0.3 about three in ten waits show
      // the hint.
      _shakesCounter = 0;

      if (FillEvaluationManager.State == FillEvaluationManagerState.AwaitingDetection && Random.Range(0f, 1f) < ShakeMsgChance)
      {
        _messageManager.ShowMessage(Instantiate(ShakeMsgPrefab), false);
      }
    }

    private void TouchDetectorOnTouchStarted(object sender, EventArgs eventArgs)
    {
      // With MaxShakes 2, the third touch in the same state does nothing.
      if (_shakesCounter < MaxShakes && FillEvaluationManager.State == FillEvaluationManagerState.AwaitingDetection)
      {
        PopcornShaker.Shake();
        _shakesCounter++;
      }
    }
  }
}
