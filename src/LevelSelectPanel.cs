/*
 * Builds the scrollable level list for one stage and handles taps on it, including buying a locked
 * stage pack. Generate first records a store receipt the save data lacks, then clears the list and
 * adds one LevelSelectItem per level. It marks each as locked, unlocked, new or completed, and
 * shows the purchase button with its localized price when a paid stage is not owned. A completed
 * purchase arrives through the purchaser's onItemPurchased event once the panel has animated in;
 * it is saved, and Generate runs again for the same stage. Tapping an item loads its level once,
 * and loadingLevel blocks further loads until the panel is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class LevelSelectPanel : MMPanel, IPointerDownHandler, IPointerUpHandler {
	public LevelSelectItem levelSelectItemPrefab;
	public ScrollableList scrollableList;
    private int stage;
    bool loadingLevel;
    public LevelPackPurchaseButton levelPackPurchaseButton;
    public Text title;
    /// <summary>
    /// Filled in OnEnable from GameController.Instance when not set; used for save data and
    /// purchase events.
    /// </summary>
    public GameController GCInstance;

	public void Start() {
	}

    public void OnEnable()
    {
        loadingLevel = false;
        if (GCInstance == null) {
            GCInstance = GameController.Instance;
        }
    }

    protected override void OnAnimateIn() {
        // Subscribed on animate-in; OnDisable and OnDestroy remove it.
        GCInstance.purchaser.onItemPurchased += OnItemPurchasedHandler;
    }

    public void OnDestroy()
    {
        if (GCInstance !=null)
            GCInstance.purchaser.onItemPurchased -= OnItemPurchasedHandler;
    }

    public void OnDisable()
    {
        if (GCInstance != null)
            GCInstance.purchaser.onItemPurchased -= OnItemPurchasedHandler;
    }

	public void Generate(int stage=0) {


        // Brings save data in line with the store: a stage with a store key whose product holds a
        // receipt, but whose key is not yet in purchasedStagePacks, is added and saved.
        if (LevelData.levels.StageXD[stage].AndroidStoreKey != null && GameController.Instance.purchaser.GetProductByID(LevelData.levels.StageXD[stage].AndroidStoreKey).hasReceipt && !GameController.Instance.SaveData.purchasedStagePacks.Contains(LevelData.levels.StageXD[stage].AndroidStoreKey)) {
            GameController.Instance.SaveData.purchasedStagePacks.Add(LevelData.levels.StageXD[stage].AndroidStoreKey);
            GameController.Instance.Save();
        }

        // Hidden by default; re-shown at the end only for an unowned paid stage.
        levelPackPurchaseButton.gameObject.SetActive(false);

		scrollableList.RemoveAllItems();
        this.stage = stage;

        this.GetComponentInChildren<ScrollRect>().content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        title.text = LevelData.levels.StageXD[stage].Name;
		int i = 0;
        bool newLevel = false;


		  foreach (LevelXD level in LevelData.levels.StageXD[stage].LevelXD) {
			LevelSelectItem levelSelectItem = Instantiate(levelSelectItemPrefab);
			string thumbnailName = LevelData.levels.StageXD[stage].DirectoriesXD.Thumbnail.Dir + level.ThumbnailName;
            // Difficulty is stored as text; int.Parse throws on a non-numeric value.
            int difficulty = int.Parse(level.Difficulty);

            levelSelectItem.Generate(level.Name, difficulty, thumbnailName, i, level.Uid);
			scrollableList.AddItem(levelSelectItem.gameObject);

            // Handle unlocking and new

            if ((LevelData.levels.StageXD[stage].Free == "false" && GCInstance.SaveData.purchasedStagePacks.Contains(LevelData.levels.StageXD[stage].AndroidStoreKey)) || LevelData.levels.StageXD[stage].Free == "true") {
                
                // Items open only when the stage's Free is "true", or it is "false" and its store
                // key is owned. An already unlocked level opens plainly. Otherwise only the first
                // not-yet-unlocked level, or the stage's first level, opens with the new badge,
                // and later ones stay locked. Example: with A unlocked and B and C not, A opens, B
                // opens as new and C stays locked.
                if (GameController.Instance.SaveData.unlockedLevels.Contains(level.Uid))
                {
                    levelSelectItem.Unlock(false, false);
                }else if (!newLevel || i == 0)
                {
                    levelSelectItem.Unlock(true);
                    newLevel = true;
                }

                // handle completed
                if (GameController.Instance.SaveData.completedLevels.Contains(level.Uid))
                {
                    // A completed level also gets the completed badge, on top of whatever the step
                    // above showed.
                    levelSelectItem.Unlock(false, true);
                }
            }

			i++;
		}


        this.GetComponentInChildren<ScrollRect>().content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1000);


        // Uses the same ownership test as the unlock check, so the button shows exactly when the
        // items stayed locked for lack of purchase.
        if (LevelData.levels.StageXD[stage].Free == "false" && !GCInstance.SaveData.purchasedStagePacks.Contains(LevelData.levels.StageXD[stage].AndroidStoreKey))
        {
            levelPackPurchaseButton.gameObject.SetActive(true);
            UnityEngine.Purchasing.Product p = GameController.Instance.purchaser.GetProductByID(LevelData.levels.StageXD[stage].AndroidStoreKey);
            if (p != null)
            {
                // With no product found, the button still shows, with whatever price text it held.
                levelPackPurchaseButton.SetPriceAndCurrency(p.metadata.localizedPriceString);
            }
        }
	}

    void OnItemPurchasedHandler(Product product)
    {
        // Stores the product id in purchasedStagePacks, where Generate looks up the stage's
        // AndroidStoreKey.
        GCInstance.SaveData.purchasedStagePacks.Add(product.definition.id);
        GCInstance.Save();
        Debug.Log("OnItemPurchasedHandler");
        Generate(stage);
    }

    #region IPointerDownHandler Members
    public void OnPointerDown(PointerEventData eventData)
    {

    }
    #endregion

    #region IPointerUpHandler Members
    public void OnPointerUp(PointerEventData eventData)
    {
        // Releases on the back button are ignored here.
        if (eventData.selectedObject.name == "LevelSelectBackButton")
        {
            return;
        }

        if (eventData.selectedObject.name == "LevelPackPurchaseButton")
        {
            // Buys the current stage's pack; a success comes back through OnItemPurchasedHandler.
            GameController.Instance.purchaser.BuyProductID(LevelData.levels.StageXD[stage].AndroidStoreKey);
            return;
        }

        // Blocks a second load while one is already requested; OnEnable clears the flag.
        if (loadingLevel) {
            return;
        }

        Debug.Log("LOADLEVEL " + eventData.selectedObject);

        // Any other released object is taken to be a level item, and its Uid picks the level to
        // load.
        LevelSelectItem levelSelectItem = eventData.selectedObject.GetComponent<LevelSelectItem>();

        GameController.Instance.LoadLevel(levelSelectItem.Uid);
        loadingLevel = true;
    }
    #endregion
}
