/*
 * Runs a level-select map. On Start, MapSceneController gathers every MapButton under the standard
 * and collector content roots, inactive ones included, and initializes them in level-number order.
 * It sorts them into standard, collector and minigame lists and disables them all, then picks the
 * view to show from cheats, collector mode, the last standard level's medal and a profile flag.
 * SwitchToView reveals played levels, draws the road from the last played level toward the first
 * unplayed one, places the finger and scrolls the map. MapButton loads its stats and medal sprite
 * on Init and routes clicks to PlayLevel, which records the level and then opens a cartoon or
 * loads the level. MapCartoonButton and the singleton MapSceneBubble handle cartoon replay buttons
 * and their hover text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RotaryHeart.Lib.SerializableDictionary;

namespace game
{
    /// <summary>
    /// Maps a level's medal value to the button sprite, and Init looks it up by Stats.Medal.
    /// </summary>
    [Serializable]
    public class LvlMedalToBtnSprite : SerializableDictionaryBase<int, Sprite>
    {
    }

    public class MapButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Shared by all buttons and set by the first Init, so MapSceneController.Instance must
        /// already exist by then. It does, because the controller's Awake sets it and its Start
        /// calls Init.
        /// </summary>
        private static MapSceneController _mapScript = null;
        private IPlayerProfile _profile;
        private GameController _gc;

        public int LevelNumber;
        public string CartoonName;
        public string AfterLevelCartoonName;

        public bool IsStandardEdition = true;
        /// <summary>
        /// Enable and Disable cascade recursively through these links.
        /// </summary>
        public List<MapButton> DependantLevels = new List<MapButton>();

        /// <summary>
        /// Maps each minigame type to a text key. MINIGAME_TYPE.NONE has no entry.
        /// </summary>
        public static Dictionary<MINIGAME_TYPE, string> MiniGameTypeToTransKey = new Dictionary<MINIGAME_TYPE, string>
        {
            { MINIGAME_TYPE.MG_BATTLESHIPS , "MiniGame_Seabattle"},
            { MINIGAME_TYPE.MG_CARDS, "MiniGame_Icons" },
            { MINIGAME_TYPE.MG_SHOOTING, "MiniGame_Shooting" },
            { MINIGAME_TYPE.MG_TOURNAMENT, "MiniGame_Tournament" },
        };

        public bool HasPuzzlePart;
        public LevelStatistics Stats { get; private set; }
        public LvlMedalToBtnSprite MedalToSprite = new LvlMedalToBtnSprite();
        public MINIGAME_TYPE MiniGameType;


        private Image _image;
        private Button _button;

        private bool _initialized = false;

        public void Enable()
        {
            gameObject.SetActive(true);
            DependantLevels.ForEach(b => b.Enable());
        }

        public void Disable()
        {
            gameObject.SetActive(false);
            DependantLevels.ForEach(b => b.Disable());
        }

        /// <summary>
        /// Runs its setup once. The guard makes repeated calls harmless.
        /// </summary>
        public void Init()
        {
            if (_initialized) return;
            _initialized = true;

            if (_mapScript == null)
                _mapScript = MapSceneController.Instance;

            _gc = GameController.Instance;
            _profile = _gc.Profile;

            _image = GetComponent<Image>();
            _button = GetComponent<Button>();

            Stats = _profile.GetLevelStats(LevelNumber);

            // Первоначальная инициализация изображения
            _image.sprite = MedalToSprite[Stats.Medal];

            // Вешаем событие клика
            _button.onClick.AddListener(() => _mapScript.PlayLevel(this));
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _mapScript.ShowBubble(this);
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            _mapScript.HideBubble();
        }
    }

    public class MapCartoonButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private string _cartoonName;
        private Button _button;
        private CSceneManager _sceneManager;

        private void Awake()
        {
            // The cartoon scene name is the GameObject's own name, so the object must be named
            // after that scene.
            _cartoonName = gameObject.name;
            _button = GetComponent<Button>();
            _sceneManager = GameController.Instance.GetSceneManager();

            bool cartoonViewed = GameController.Instance.Profile.IsCartoonShown(_cartoonName);
            // The button appears only once the profile marks the cartoon as shown, and the click
            // listener is attached only in that case.
            gameObject.SetActive(cartoonViewed);

            if (cartoonViewed)
            {
                _button.onClick.AddListener(ShowCartoon);
            }
        }

        private void ShowCartoon()
        {
            _sceneManager.MoveToScene(_cartoonName, true);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            string text = GameController.Instance.GetTextReplaceController().GetTextByKey("map_cartoon");
            MapSceneBubble.Instance.Show(text, transform.position);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            MapSceneBubble.Instance.Hide();
        }
    }

    public class MapSceneBubble: MonoBehaviour
    {
        public static MapSceneBubble Instance;

        private Text _text;
        private Image _image;

        public void Show(string text, Vector3 pos)
        {                 
            transform.position = pos;
            _text.text = text;
            gameObject.SetActive(true);
        }

        public void Hide()
        {            
            gameObject?.SetActive(false);
        }

        private void Awake()
        {
            // A second instance logs an error and leaves the first registered. Its own _text is
            // never assigned.
            if (Instance != null)
            {
                Debug.LogError("MapSceneBubble already instantiated");
                return;
            }

            Instance = this;

            _text = GetComponentInChildren<Text>();
            _image = GetComponentInChildren<Image>();
        }
    }

    public class MapSceneController : MonoBehaviour
    {
        public static MapSceneController Instance;

        public RectTransform MoveRect;
        public GameObject Map, Bubble;
        public Text CompleteSeText, CompleteCeText;
        public GameObject CollectLevelsTutor, Finger;
        public Sprite FingerSE, FingerCE;
        public SwitchLevelsButton SwitchLevelsButton;

        public GameObject ContentSE;
        public GameObject ContentCE;

        private MapRoad _roadSe;
        private MapRoad _roadCe;

        private MapButton _selectedLevel;
        private MapButton _standardCurrentLevel;
        private MapButton _collectCurrentLevel;

        private Text _bubbleText;

        /// <summary>
        /// Selects which list, road, counter text and content root are shown. It is changed only by
        /// SwitchToView.
        /// </summary>
        private bool _standardLevelsVisible = true;

        private List<MapButton> _standardLevels = new List<MapButton>();
        private List<MapButton> _collectLevels = new List<MapButton>();
        private List<MapButton> _miniLevels = new List<MapButton>();

        private bool _dragEnabled;

        private MapBubble _mapBubble;

        private IPlayerProfile _profile;
        private GameController _gc;

        public bool IsStandardView { get { return _standardLevelsVisible; } }

        void Awake()
        {
            Instance = this;
            _gc = GameController.Instance;
            _profile = _gc.Profile;

            _mapBubble = new MapBubble(Bubble, Map, gameObject);
            // Passing true also finds roads under inactive objects, because one of the two
            // contents is hidden at any time.
            _roadSe = ContentSE.GetComponentInChildren<MapRoad>(true);
            _roadCe = ContentCE.GetComponentInChildren<MapRoad>(true);
        }

        void Start()
        {
            CollectLevelButtons();

            // In cheat mode every button and the switch are shown, and the view setup is skipped,
            // so no road, finger or camera move happens.
            if (_gc.IsMapCheats)
            {
                _standardLevels.ForEach(b => b.Enable());
                _collectLevels.ForEach(b => b.Enable());
                _miniLevels.ForEach(b => b.Enable());
                SwitchLevelsButton.gameObject.SetActive(true);
                return;
            }

            // Because the lists are sorted by level number, Last() is the highest standard level.
            // The switch stays hidden until that level has a medal.
            if (!_gc.IsCollectorMode || _standardLevels.Last().Stats.Medal == 0)
            {
                SwitchLevelsButton.gameObject.SetActive(false);
                SwitchToView(true);
                return;
            }

            SwitchLevelsButton.gameObject.SetActive(true);
            // On the first entry to collector mode, the tutorial opens the collector view. The
            // finger is then moved onto the tutorial, overriding the position SwitchToView gave
            // it.
            if (!_profile.HasFlag("collect_levels_enable"))
            {
                CollectLevelsTutor.SetActive(true);
                _profile.SetFlag("collect_levels_enable");
                SwitchToView(false);
                Finger.transform.position = CollectLevelsTutor.transform.position;
            }
            else
            {
                int lastLevel = _gc.Profile.GetIntParam("last_loaded_level");
                // For example, a last_loaded_level of 58 gives false and opens the collector view,
                // while 66 or 10 opens the standard view.
                bool isStandard = lastLevel < 51 || lastLevel > 65;
                SwitchToView(isStandard);
            }
        }

        private void SetCompleteCount()
        {
            // For example, 12 medalled levels out of 50 shows "12/50".
            CompleteSeText.text = string.Format("{0}/{1}", _standardLevels.Count(b => b.Stats.Medal > 0), _standardLevels.Count);
            CompleteCeText.text = string.Format("{0}/{1}", _collectLevels.Count(b => b.Stats.Medal > 0), _collectLevels.Count);

            CompleteSeText.gameObject.SetActive(_standardLevelsVisible);
            CompleteCeText.gameObject.SetActive(!_standardLevelsVisible);
        }

        private void SwitchToView(bool isStandard)
        {
            _standardLevelsVisible = isStandard;

            ContentSE.SetActive(_standardLevelsVisible);
            ContentCE.SetActive(!_standardLevelsVisible);

            SetCompleteCount();

            var levels = isStandard ? _standardLevels : _collectLevels;
            var road = isStandard ? _roadSe : _roadCe;

            Finger.GetComponentInChildren<Image>(true).sprite = isStandard ? FingerSE : FingerCE;

            // Clears the road before redrawing so that switching views does not stack segments.
            road.ClearRoadPoints();
            MapButton firstUnplayedLevel = null;
            MapButton lastPlayedLevel = null;
            // Levels come in level-number order. Every medalled level is enabled, and only the
            // first unplayed level is remembered. Later unplayed levels stay disabled from
            // CollectLevelButtons.
            foreach (var mapLevel in levels)
            {
                if (mapLevel.Stats.Medal > 0)
                {
                    mapLevel.Enable();
                    lastPlayedLevel = mapLevel;
                }
                else if (mapLevel.Stats.Medal == 0 && firstUnplayedLevel == null)
                {
                    firstUnplayedLevel = mapLevel;
                }
            }

            // The road is drawn at once to the last played level and then animated over 2 seconds
            // to the next level. With no played level, no road is drawn.
            if (firstUnplayedLevel != null && lastPlayedLevel != null)
            {
                road.ShowToPoint(lastPlayedLevel.transform.position);
                StartCoroutine(road.ShowFromPointToPoint(lastPlayedLevel.transform.position, firstUnplayedLevel.transform.position, 2f));
            }
            else if (firstUnplayedLevel == null)
            {
                // When every level is played, the road runs to the last one. An empty list falls
                // back to the standard levels.
                road.ShowToPoint((levels.Count > 0 ? levels : _standardLevels).Last().transform.position);
            }


            // показ фингера при захоже на карту
            if (firstUnplayedLevel != null)
            {
                // The finger marks the next level to play, and that level becomes visible even
                // though it has no medal yet.
                Finger.transform.position = firstUnplayedLevel.transform.position;
                firstUnplayedLevel.Enable();
                ShowFirstTimeLevel(firstUnplayedLevel);
            }
            else
            {
                // With nothing left to play, the view focuses the last loaded level if it belongs
                // to this view, otherwise the last played level. The finger is hidden only when
                // the list is empty.
                int lastLoadedLevel = _gc.Profile.GetIntParam("last_loaded_level");
                MapButton last = levels.Find(b => b.LevelNumber == lastLoadedLevel);
                if (last != null)
                {
                    MoveCameraToLevel(last);
                    Finger.transform.position = last.transform.position;
                }
                else if (lastPlayedLevel != null)
                {
                    MoveCameraToLevel(lastPlayedLevel);
                    Finger.transform.position = lastPlayedLevel.transform.position;
                }
                else
                {
                    Finger.SetActive(false);
                }
            }

        }



        private void CollectLevelButtons()
        {
            var buttonList = ContentSE.GetComponentsInChildren<MapButton>(true).ToList();
            buttonList.AddRange(ContentCE.GetComponentsInChildren<MapButton>(true).ToList());
            // Sorting makes every list ascend by level number. A non-standard minigame level lands
            // in both the collector and the minigame lists, while a standard minigame level lands
            // only in the minigame list.
            buttonList
                .OrderBy(b => b.LevelNumber)
                .ToList()
                .ForEach(b =>
                {
                    b.Init();

                    if (b.IsStandardEdition && b.MiniGameType == MINIGAME_TYPE.NONE)
                        _standardLevels.Add(b);
                    if (!b.IsStandardEdition)
                        _collectLevels.Add(b);
                    if (b.MiniGameType != MINIGAME_TYPE.NONE)
                        _miniLevels.Add(b);

                    // Every button starts hidden, and SwitchToView or cheat mode reveals the ones
                    // to show.
                    b.Disable();
                });
        }

        private void MoveCameraToLevel(MapButton mapButton)
        {
            Vector2 buttonAnchoredPos = mapButton.GetComponent<RectTransform>().anchoredPosition;
            Vector2 mapAnchoredPos = MoveRect.anchoredPosition;
            // Negates the button's anchored position. For example, a button at (300, -120) moves
            // MoveRect to (-300, 120), shifting the map by the button's own offset.
            mapAnchoredPos.x = -buttonAnchoredPos.x;
            mapAnchoredPos.y = -buttonAnchoredPos.y;
            MoveRect.anchoredPosition = mapAnchoredPos;
        }

        private void ShowFirstTimeLevel(MapButton button)
        {
            MoveCameraToLevel(button);

            // A per-level profile flag makes the pop-in animation play only once for each level.
            if (!_profile.HasFlag("level" + button.LevelNumber + "_first_time"))
            {
                AnimateFirstTimeLevel(button.GetComponent<RectTransform>());
                _profile.SetFlag("level" + button.LevelNumber + "_first_time");
            }
        }

        private void AnimateFirstTimeLevel(RectTransform buttonRect)
        {
            Image fingerImage = Finger.GetComponentInChildren<Image>(true);

            // The button is shrunk to zero and the finger made transparent. After a 0.5 delay both
            // are lerped from 0 to 1 while this object's AudioSource plays.
            buttonRect.localScale = new Vector3(0, 0, 0);
            fingerImage.color = new Color(1, 1, 1, 0);
            this.ExecAfterDelay(() => {
                StartCoroutine(CommonIncludes.UniversalTimeLerp(0, 1, 1, (v) => { buttonRect.localScale = new Vector3(v, v, v); }));
                StartCoroutine(CommonIncludes.UniversalTimeLerp(0, 1, 1, (v) => { fingerImage.color = new Color(1, 1, 1, v); }));
                GetComponent<AudioSource>().Play();
            }, 0.5f);
        }

        public void SwitchLevels()
        {
            SwitchToView(!_standardLevelsVisible);
        }

        public void PlayLastAvailableLevel()
        {
            List<MapButton> levels = _standardLevelsVisible ? _standardLevels : _collectLevels;
            // Picks the first level without a medal in the current view, or the last level when
            // all have medals. For example, with levels 1 to 3 medalled, level 4 is chosen.
            var clickedLevel = levels.Find(b => b.Stats.Medal == 0) ?? levels.Last();
            PlayLevel(clickedLevel);
        }

        public void PlayLevel(MapButton clickedLevel)
        {
            // Saved before the scene change, because Start and SwitchToView read it to choose the
            // view and the focus on return.
            _gc.Profile.SetIntParam("last_loaded_level", clickedLevel.LevelNumber);
            // An empty name skips the assignment, so the scene manager keeps whatever value it
            // already had.
            if (!string.IsNullOrEmpty(clickedLevel.AfterLevelCartoonName))
                _gc.GetSceneManager().AfterLevelCartoonScene = clickedLevel.AfterLevelCartoonName;
            if (!string.IsNullOrEmpty(clickedLevel.CartoonName))
            {
                // With a pre-level cartoon, the level number is handed to the scene manager and
                // the cartoon scene loads instead of the level.
                _gc.GetSceneManager().LevelAfterCartoon = clickedLevel.LevelNumber;
                _gc.GetSceneManager().MoveToScene(clickedLevel.CartoonName, false);
            }
            else
            {
                _gc.GetSceneManager().LoadLevel(clickedLevel.LevelNumber);
            }
        }

        public void ShowBubble(string message, Component component)
        {
            _mapBubble.Show(message, component);
        }

        public void ShowBubble(MapButton button)
        {
            _mapBubble.Show(button);            
        }

        public void HideBubble()
        {
            _mapBubble.Hide();
        }        
    }
}
