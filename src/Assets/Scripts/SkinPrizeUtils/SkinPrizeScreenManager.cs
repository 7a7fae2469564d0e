/*
 * Runs a screen where the player spends coins to get a random skin, moving through three private
 * states. SetState first tears down the state being left and then sets up the new one. In PrePrize
 * the pay button calls ProcessPayRequest. If there are enough coins, it subtracts them and enters
 * PresentingPrize, which picks and unlocks a skin and starts the kernel animation. The kernel's
 * Popped handler reveals the skin and enters PostPrize. That state offers Retry, which pays again,
 * and Play, which activates the skin and reloads the scene. The back button and Escape both raise
 * Closed and destroy the object.
 */
using System;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.General;
using Assets.Scripts.SkinUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets.Scripts.SkinPrizeUtils
{
    /// <summary>
    /// Manages the entire life-cycle of the skin-prize screen.
    /// Can jump from any state to any other state.
    /// </summary>
    internal class SkinPrizeScreenManager : MonoBehaviour
    {
        public Text SkinNameText;
        public Text InfoText;

        public Button BackButton;

        public Button PayBtn;
        public GameObject PostPrizeBtnsGroup;
        public Button PlayButton;
        public Button RetryButton;

        public PrizeKernel PrizeKernel;

        public Flame Flame;
        public ParticleSystem ParticleSystem;
        public WhiteFlash WhiteFlash;

        public SpriteRenderer Background;

        /// <summary>
        /// Starts at the enum default, PrePrize. So the first SetState(PrePrize) in Awake also runs
        /// the PrePrize teardown, which clears pay listeners before new ones are added.
        /// </summary>
        private PrizeManagerState _currentState;

        /// <summary>
        /// Skin drawn on the latest PresentingPrize entry. The Popped handler and the Play button
        /// both read it.
        /// </summary>
        private Skin _selectedRandomSkin;

        /// <summary>
        /// Kept so the next PresentingPrize entry can unsubscribe it from PrizeKernel.Popped.
        /// </summary>
        private EventHandler _prizeKernelPoppedHandler;

        /// <summary>
        /// Raised by Close just before the object is destroyed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// While enabled, this object is the registered back-button receiver. OnDisable releases
        /// it.
        /// </summary>
        public void OnEnable()
        {
            BackButtonReceiver.SetActiveReceiver(gameObject);
        }

        public void OnDisable()
        {
            BackButtonReceiver.ReleaseReceiver(gameObject);
        }

        public void Awake()
        {
            // Sets up the pay button and hides the post-prize UI before any input can arrive.
            SetState(PrizeManagerState.PrePrize);

            BackButton.onClick.AddListener(() =>
                {
                    Click.Instance.Play();
                    Close();
                });
        }

        public void Start()
        {
            // Scales the background to cover an area 10% larger than the screen area in each
            // dimension, so no edge shows.
            Background.transform.localScale = Helper.GetScaleForSize(GlobalConstants.ScreenAreaInUnits.size * 1.1f, Background);
        }

        public void Update()
        {
            // The Escape key closes the screen the same way the back button does.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Click.Instance.Play();
                Close();
            }
        }

        /// <summary>
        /// The exit step removes listeners before the entry step adds them. Without it, re-entering
        /// a state, as Retry does, would stack duplicate click handlers. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetState(PrizeManagerState state)
        {
            switch (_currentState)
            {
                case PrizeManagerState.PrePrize:
                    PayBtn.onClick.RemoveAllListeners();
                    PayBtn.gameObject.SetActive(false);
                    break;

                // Nothing to undo here: the Popped handler has already shown the texts.
                case PrizeManagerState.PresentingPrize:
                    break;

                // Leaving PostPrize hides its buttons and texts and drops the Retry and Play
                // listeners. This runs when Retry re-enters PresentingPrize.
                case PrizeManagerState.PostPrize:
                    PostPrizeBtnsGroup.SetActive(false);
                    RetryButton.onClick.RemoveAllListeners();
                    PlayButton.onClick.RemoveAllListeners();
                    SkinNameText.gameObject.SetActive(false);
                    InfoText.gameObject.SetActive(false);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            _currentState = state;

            switch (_currentState)
            {
                // Entry to PrePrize shows only the pay button and wires it to ProcessPayRequest.
                case PrizeManagerState.PrePrize:
                    PostPrizeBtnsGroup.SetActive(false);
                    PayBtn.gameObject.SetActive(true);
                    SkinNameText.gameObject.SetActive(false);
                    InfoText.gameObject.SetActive(false);

                    PayBtn.onClick.AddListener(() =>
                        {
                            Click.Instance.Play();
                            ProcessPayRequest();
                        });
                    break;

                case PrizeManagerState.PresentingPrize:
                    PrizeKernel.ResetImage();
                    // The candidates are skins with no challenge ID, other than the default skin.
                    // Skins already unlocked are included, so a draw can repeat one; UnlockSkin's
                    // result then picks "Try again". If no skin qualifies, Random.Range(0, 0)
                    // returns 0 and the indexer throws.
                    var availableSkins = SkinManager.Instance.GetAllSkinData().Where((skin) => string.IsNullOrEmpty(skin.ChallengeID) && !skin.ID.Equals(SkinManager.Instance.GetDefaultSkin())).ToList();
                    // The integer Random.Range excludes its upper bound. For example, a Count of 5
                    // yields an index from 0 to 4.
                    _selectedRandomSkin = availableSkins[Random.Range(0, availableSkins.Count)];
                    // The preview sprite is matched by name to the skin ID, ignoring case. First
                    // throws if no sprite matches.
                    var skinPreviewSprite = SkinsPreview.Instance.UnlockedSkinPreviews.First((sprite) => sprite.name.Equals(_selectedRandomSkin.ID, StringComparison.OrdinalIgnoreCase));
                    // The result of UnlockSkin chooses the label: true gives "New!", otherwise
                    // "Try again".
                    var newUnlocked = PlayerManager.Instance.UnlockSkin(_selectedRandomSkin.ID);
                    InfoText.text = newUnlocked ? "New!" : "Try again";

                    // The flame burns during the expand animation and is turned off in the Popped
                    // handler.
                    Flame.TurnOn();

                    // The handler of an earlier entry is removed, so after a Retry only the newest
                    // one is subscribed to Popped.
                    PrizeKernel.Popped -= _prizeKernelPoppedHandler;
                    // On pop, the handler stops the flame, flashes, plays particles, reveals the
                    // skin name and info text, and then moves to PostPrize.
                    PrizeKernel.Popped += _prizeKernelPoppedHandler = (sender, args) =>
                        {
                            Flame.TurnOff();
                            WhiteFlash.Flash();
                            ParticleSystem.Play();

                            SkinNameText.gameObject.SetActive(true);
                            SkinNameText.text = _selectedRandomSkin.Name;

                            InfoText.gameObject.SetActive(true);

                            SetState(PrizeManagerState.PostPrize);
                        };

                    // Starts the animation with the chosen skin's sprite. Popped fires later and
                    // drives the transition.
                    PrizeKernel.ExpandAndPop(skinPreviewSprite);
                    break;

                case PrizeManagerState.PostPrize:
                    SkinNameText.gameObject.SetActive(true);
                    InfoText.gameObject.SetActive(true);

                    PostPrizeBtnsGroup.SetActive(true);

                    // Coins are re-read from disk, so the value already reflects the cost just
                    // paid.
                    var playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
                    // Retry shows only if the player can afford another draw and at least one
                    // non-challenge skin is still locked. For example, 2 locked skins and enough
                    // coins show it, while 0 locked skins hide it.
                    RetryButton.gameObject.SetActive(playerData.Coins >= GlobalConstants.SkinUnlockCost &&
                                                     SkinManager.Instance.GetAllSkinData().Count(
                                                         (skin) => string.IsNullOrEmpty(skin.ChallengeID) &&
                                                         !playerData.UnlockedSkins.Contains(skin.ID)) > 0);
                    RetryButton.onClick.AddListener(() =>
                        {
                            Click.Instance.Play();
                            ProcessPayRequest();
                        });

                    PlayButton.onClick.AddListener(() =>
                        {
                            Click.Instance.Play();
                            // Play activates the drawn skin, then reloads the current level so the
                            // new skin takes effect.
                            if (_selectedRandomSkin != null)
                            {
                                PlayerManager.Instance.SetActiveSkin(_selectedRandomSkin.ID);
                                Application.LoadLevel(Application.loadedLevelName);
                            }
                        });

                    // Fades the buttons in from alpha 0 to 1 over 0.3s with OutSine, after a 0.6s
                    // delay. They become fully visible about 0.9s after entering PostPrize.
                    var canvasGroup = PostPrizeBtnsGroup.GetComponent<CanvasGroup>();
                    canvasGroup.alpha = 0F;
                    DOTween.To(() => canvasGroup.alpha, (value) => { canvasGroup.alpha = value; }, 1F, 0.3F).SetEase(Ease.OutSine).SetDelay(0.6F);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Close()
        {
            // Subscribers are notified before Destroy is called on the GameObject.
            if (Closed != null)
                Closed(this, EventArgs.Empty);

            Destroy(gameObject);
        }

        /// <summary>
        /// Reads coins from disk. If they cover GlobalConstants.SkinUnlockCost, the cost is
        /// subtracted and the prize is presented. Otherwise an OK-only message box is shown with no
        /// callback, and the state stays as it was.
        /// </summary>
        private void ProcessPayRequest()
        {
            var playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
            if (playerData.Coins >= GlobalConstants.SkinUnlockCost)
            {
                PlayerManager.Instance.SubtractCoins(GlobalConstants.SkinUnlockCost);
                SetState(PrizeManagerState.PresentingPrize);
            }
            else
            {
                MessageBoxLauncher.Instance.Show("Insufficient coins!", MessageBoxButtons.OK, null);
            }
        }

        /// <summary>
        /// PrePrize is the first member, so it is also the default value of _currentState.
        /// </summary>
        private enum PrizeManagerState
        {
            PrePrize,
            PresentingPrize,
            PostPrize
        }
    }
}
