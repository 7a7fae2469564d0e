/*
 * Runs the end-of-game presentation. Appear switches off the gameplay UI and starts the grayscale,
 * fisheye, white-fade and camera-zoom tweens. It then fades the panel in, picks the header, footer
 * and sound from the result, and hands the result to the row manager. Awake wires the play button
 * to reload the current scene and the back button to load the Main scene.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.GameOverRowUtils;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
#pragma warning disable 108,114

namespace Assets.Scripts.GameOver {
	class GameOverPanel : MonoBehaviour {
	
		public Text Header;
		
		public Text Footer;
		
		public Text ScoreText;

		public UnityStandardAssets.ImageEffects.Grayscale Grayscale;

		public Image WhiteCover;

		public UnityStandardAssets.ImageEffects.Fisheye Fisheye;

		public GameObject GameUI;

		public AudioClip HighScoreAudioClip;

		public AudioSource AudioSource;

		public Button PlayButton;

		public Button BackButton;

		public SkinAssetsInstantiator SkinAssetsInstantiator;

		public GameOverRowsManager GameOverRowsManager;

		/// <summary>
		/// Length in seconds of the fisheye and white-cover tweens; the camera zoom uses a third of
		/// it.
		/// </summary>
		public float EffectDuration = 6f;

		public void Awake()
		{
			PlayButton.onClick.AddListener(() =>
			{
				Click.Instance.Play();
				Application.LoadLevel(Application.loadedLevelName);
			});

			BackButton.onClick.AddListener(() =>
			{
				Click.Instance.Play();
				Application.LoadLevel("Main");
			});
		}

		public void Appear(GameResult gameResult)
		{
			GameUI.SetActive(false);

			ScoreText.color = Color.white;

			Grayscale.enabled = true;
			Fisheye.enabled = true;
			// Fisheye starts at full strength and is tweened to 0; the OutBack ease briefly
			// overshoots past 0 before settling.
			Fisheye.strengthX = 1f;
			Fisheye.strengthY = 1f;

			WhiteCover.enabled = true;
			DOTween.ToAlpha(() => WhiteCover.color, value => WhiteCover.color = value, 0, EffectDuration)
				.SetEase(Ease.OutQuad);

			DOTween.To(() => Fisheye.strengthX, value =>
			{
				Fisheye.strengthX = value;
				Fisheye.strengthY = value;
			}, 0, EffectDuration)
				.SetEase(Ease.OutBack);

			var activeCamera = Camera.main;
			// The camera is pulled out by 2 units and eased back. For example, a size of 5 jumps
			// to 7 and returns to 5 over 2 seconds with the default EffectDuration of 6.
			activeCamera.orthographicSize += 2;
			DOTween.To(() => activeCamera.orthographicSize, value => activeCamera.orthographicSize = value,
					activeCamera.orthographicSize - 2, EffectDuration/3)
				.SetEase(Ease.OutQuad);

			gameObject.SetActive(true);

			var canvasGroup = GetComponent<CanvasGroup>();
			// Alpha starts at 0 so the panel can fade in over 0.3 seconds below.
			canvasGroup.alpha = 0f;

			// A high score takes precedence. Otherwise scores of 15 and up, 10 to 14, and 5 to 9
			// pick the header text, and below 5 the header is left as it was.
			if (gameResult.IsHighScore)
			{
				Header.text = "New High Score!";
				Header.color = Color.green;
			}
			else if (gameResult.Score >= 5)
			{
				Header.color = Color.green;

				if (gameResult.Score >= 15)
				{
					Header.text = "Amazing Score!";
				}
				else if (gameResult.Score >= 10)
				{
					Header.text = "Great Score!";
				}
				else
				{
					Header.text = "Good Score!";
				}
			}

			switch (gameResult.GameOverReason)
			{
				case GameOverReason.Quit:
					//Do nothing
					break;

				case GameOverReason.InsuffiecentPopcorn:
					Footer.text = "Not enough popcorn";
					break;

				case GameOverReason.PopcornOverflow:
					Footer.text = "Too much waste";
					break;

				case GameOverReason.Retry:
					Footer.text = string.Empty;
					break;

				default:
					// Any reason without a case here makes Appear throw before the fade, the sound
					// and the rows are started.
					throw new ArgumentOutOfRangeException("overReason");
			}

			DOTween.To(() => canvasGroup.alpha, value => canvasGroup.alpha = value, 1, 0.3f)
			       .SetEase(Ease.InOutQuad);

			AudioSource.clip = gameResult.IsHighScore ? HighScoreAudioClip : SkinAssetsInstantiator.SkinAssets.GetGameOverAudioClip();
			AudioSource.Play();

			// Called last, after the panel is active, so the rows can set their own visibility
			// from the result.
			GameOverRowsManager.Initialize(gameResult);
		}
	}
}
