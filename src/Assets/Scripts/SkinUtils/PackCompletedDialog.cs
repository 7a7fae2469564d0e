/*
 * Shows a checkpoint score and, optionally, a skin when a pack is completed. A caller instantiates
 * it and calls Initialize, which fills the texts and image and starts the white flash, particles
 * and skin scale-down animation. Start stretches the background over the screen. Play activates
 * the shown skin, then destroys the dialog. Escape destroys it only while it is the active
 * back-button receiver. Either way OnDestroy raises Closed, and the Play path sets the activation
 * flag before Destroy triggers it.
 */
#region

using System;
using System.Globalization;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.SkinUtils
{
  internal class PackCompletedDialog : MonoBehaviour
  {
    public Text CheckpointText;
    public Text SkinNameText;
    public Image SkinImage;
    public Image WhiteFlash;
    public Button PlayBtn;

    public ParticleSystem ParticleSystem;
    public SpriteRenderer Background;

    /// <summary>
    /// Easing and duration defaults can be overridden in the inspector; Initialize reads them when
    /// the tweens start.
    /// </summary>
    public Ease ScaleDownEasing = Ease.InOutElastic;
    public Ease WhiteFlashEase = Ease.InOutElastic;
    public float ScaleDuration = 0.6f;
    public float WhiteFlashDuration = 0.1f;
    public Vector3 StartingScale = new Vector3(2,2,1);

    /// <summary>
    /// Set by Initialize; stays null when no skin was passed or Initialize never ran.
    /// </summary>
    private Skin _unlockedSkin;
    /// <summary>
    /// Set only by the Play handler, so closing with Escape always reports false.
    /// </summary>
    private bool _skinActivated;

    public void Awake()
    {
      // The flag is set before Destroy, whose OnDestroy reads it when raising Closed.
      PlayBtn.onClick.AddListener(() =>
      {
        if (_unlockedSkin != null) PlayerManager.Instance.SetActiveSkin(_unlockedSkin.ID);
        _skinActivated = _unlockedSkin != null;
        Click.Instance.Play();
        Destroy(gameObject);
      });
    }

    public void OnEnable()
    {
      BackButtonReceiver.SetActiveReceiver(gameObject, false);
    }

    public void OnDisable()
    {
      BackButtonReceiver.ReleaseReceiver(gameObject);
    }

    public event EventHandler<SkinUnlockedDialogEventArgs> Closed;

    public void OnDestroy()
    {
      // Fires on every destruction, whether by Play or Escape, reporting activated only when Play
      // activated the skin given to Initialize, which may be null if Initialize never ran.
      if (Closed != null)
        Closed(this, new SkinUnlockedDialogEventArgs(_skinActivated, _unlockedSkin));
    }

    public void Start()
    {
      // Targets a size 10% larger than the screen area in each axis, so 10×18 units becomes
      // 11×19.8.
      Background.transform.localScale = Helper.GetScaleForSize(GlobalConstants.ScreenAreaInUnits.size * 1.1f, Background);
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
      {
        // Escape is ignored while another object holds the receiver slot.
        if (BackButtonReceiver.ActiveReceiver == gameObject)
        {
          Click.Instance.Play();
          Destroy(gameObject);
        }
      }
    }

    public void Initialize(Skin unlockedSkin, int checkpointScore, bool isNewSkin)
    {
      _unlockedSkin = unlockedSkin;

      // A pack without a skin shows only the checkpoint score.
      SkinImage.gameObject.SetActive(unlockedSkin != null);
      SkinNameText.gameObject.SetActive(unlockedSkin != null);
      if (unlockedSkin != null)
      {
        SkinImage.sprite = unlockedSkin.Preview;
        if (isNewSkin)
          SkinNameText.text = unlockedSkin.Name + " unlocked";
        else
          SkinNameText.text = unlockedSkin.Name;
      }

      CheckpointText.text = checkpointScore.ToString(CultureInfo.InvariantCulture);

      //TWEENING
      WhiteFlash.gameObject.SetActive(true);
      WhiteFlash.color = Color.white;
      // The flash starts opaque and fades to alpha 0 over WhiteFlashDuration (0.1 s by default),
      // then is deactivated.
      WhiteFlash.DOFade(0, WhiteFlashDuration).SetEase(WhiteFlashEase).OnComplete(() =>
      {
        WhiteFlash.gameObject.SetActive(false);
      });

      ParticleSystem.Play();
      // The image starts at StartingScale, (2,2,1) by default, and tweens to (1,1,1) over
      // ScaleDuration (0.6 s); this runs even when the image is hidden for a skinless pack.
      SkinImage.transform.localScale = StartingScale;
      SkinImage.transform.DOScale(Vector3.one, ScaleDuration).SetEase(ScaleDownEasing);
    }
  }
}
