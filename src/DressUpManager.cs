/*
 * Runs a dress-up screen with five clothing categories. Each Open…Category button starts a
 * coroutine that fires the scroll holder's "show" trigger, waits 0.4 seconds, and then rebuilds
 * the selection list from one Category's items: the first cell serves as a template and is cloned
 * for the rest. Clicking an unlocked cell calls the matching Change method, which shows the item's
 * mesh under its holder and records it in GlobalVariables.currentOutfit. Clicking a locked cell
 * opens a MenuManager pop-up whose confirm callback unlocks the item, for coins where needed, and
 * saves the category. The bDress, bPants, bSkirt, bShirt and bShoes flags keep
 * GlobalVariables.itemsUsed raised or lowered only once per kind of garment as the outfit switches
 * between dress, pants with shirt and skirt with shirt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class DressUpManager : MonoBehaviour
{
    /// <summary>
    /// Set to the first instance in Awake. ChangePants, ChangeSkirt, ChangeShirt and ChangeShoes
    /// are public, so other code can reach them through this field.
    /// </summary>
    public static DressUpManager Instance;
    /// <summary>
    /// Holds the dress items, their lock state and their persistence. Awake loads its unlocked
    /// state, and every unlock handler saves it again through SaveUnlocked.
    /// </summary>
    [SerializeField]
    private Category dressesCategoryData;
    /// <summary>
    /// Has one SkinnedMeshRenderer child per dress mesh. ChangeDress hides every child and then
    /// activates child indexOfMesh, so each dress item's indexOfMesh must be below this holder's
    /// childCount.
    /// </summary>
    [SerializeField]
    private Transform dressesHolder;
    [SerializeField]
    private Category pantsCategoryData;
    [SerializeField]
    private Transform pantsHolder;
    [SerializeField]
    private Category skirtsCategoryData;
    [SerializeField]
    private Transform skirtsHolder;
    [SerializeField]
    private Category shirtsCategoryData;
    [SerializeField]
    private Transform shirtsHolder;
    [SerializeField]
    private Category shoesCategoryData;
    [SerializeField]
    private Transform shoesHolder;
    [SerializeField]
    private Transform fullParticle;
    [SerializeField]
    private Transform pantsAndSkirtParticle;
    [SerializeField]
    private Transform shirtParticle;
    [SerializeField]
    private Transform shoesParticle;
    /// <summary>
    /// Found by name in Start. The Canvas also carries the MenuManager that every pop-up dialog and
    /// the scene load go through.
    /// </summary>
    private Transform canvas;
    /// <summary>
    /// Content object of the selection scroll view. Child 0 is the template cell that survives
    /// every rebuild; its child 0 is the icon Image and its child 1 is the selection marker.
    /// </summary>
    private Transform selectionScroll;
    /// <summary>
    /// Content object of the category scroll view. Each child is expected to have a "Selected"
    /// child that marks the open category.
    /// </summary>
    private Transform categoryScroll;
    /// <summary>
    /// Carries the Animator whose "show" trigger is fired each time a category opens.
    /// </summary>
    private Transform scrollHolder;
    /// <summary>
    /// Each of these flags is true while that kind of garment is counted in
    /// GlobalVariables.itemsUsed. The Change methods test a flag before every increment or
    /// decrement, so the count moves at most once per kind.
    /// </summary>
    private bool bDress;
    /// <summary>
    /// Set by ChangeShoes on the first pair and never cleared, so shoes add exactly one to
    /// itemsUsed for the life of this instance.
    /// </summary>
    private bool bShoes;
    private bool bSkirt;
    private bool bPants;
    private bool bShirt;
    /// <summary>
    /// Counts every call to a Change method in any category. Each multiple of 5 (the 5th, 10th,
    /// 15th change and so on) also plays a random phrase when a SoundManager exists.
    /// </summary>
    private int itemsChanged;

    /// <summary>
    /// Makes this the singleton and loads the saved unlock state of all five categories. This
    /// happens before any coroutine reads an item's Locked flag.
    /// </summary>
    private void Awake()
    {
        // A duplicate schedules its own GameObject for destruction but does not return. It
        // therefore still runs the five LoadUnlocked calls below before it goes.
        if (Instance == null)
            Instance = this;
        else
            Destroy(this.gameObject);
        // Awake runs before any Start and before any button click, so the lock overlays built
        // later reflect saved unlocks.
        shoesCategoryData.LoadUnlocked();
        skirtsCategoryData.LoadUnlocked();
        pantsCategoryData.LoadUnlocked();
        dressesCategoryData.LoadUnlocked();
        shirtsCategoryData.LoadUnlocked();
    }

    /// <summary>
    /// Resolves the scroll objects by fixed paths under the Canvas. Renaming or re-nesting those
    /// objects in the scene makes these lookups return null, and the category coroutines then fail.
    /// </summary>
    private void Start()
    {
        // GameObject.Find only returns active objects, so the object named "Canvas" must be active
        // when Start runs.
        this.canvas = GameObject.Find("Canvas").transform;
        this.selectionScroll = this.canvas.Find("DressUp/ScrollHolder/SelectionScrollView/Viewport/Content");
        this.categoryScroll = this.canvas.Find("DressUp/ScrollHolder/CategoryScrollView/Viewport/Content");
        this.scrollHolder = this.canvas.Find("DressUp/ScrollHolder");
    }

    /// <summary>
    /// Removes every cell except the template at index 0. Unity's Destroy takes effect at the end
    /// of the frame, so within the current coroutine step the old cells are still counted and the
    /// new clones are appended after them.
    /// </summary>
    private void CleanScroll()
    {
        // The loop stops at 1, so with only the template present (childCount 1) nothing is
        // destroyed. For example, 4 children destroys indices 3, 2 and 1.
        for (int index = this.selectionScroll.childCount - 1; index > 0; --index)
            Destroy(this.selectionScroll.GetChild(index).gameObject);
    }

    /// <summary>
    /// Turns off the "Selected" child of every category button. The open coroutine then lights only
    /// its own category's marker.
    /// </summary>
    private void DeselectCategories()
    {
        // Find returns null when a category child has no "Selected" child, and the following
        // gameObject access would throw.
        for (int index = 0; index < this.categoryScroll.childCount; ++index)
            this.categoryScroll.GetChild(index).Find("Selected").gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off the marker (child 1) of every cell, including cells from a previous list that are
    /// still waiting to be destroyed this frame.
    /// </summary>
    private void DeselectChoices()
    {
        for (int index = 0; index < this.selectionScroll.childCount; ++index)
            this.selectionScroll.GetChild(index).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Button entry point for dresses. The sound is optional and is skipped when no SoundManager
    /// instance exists.
    /// </summary>
    public void OpenDressesCategory()
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        this.StartCoroutine(this.OpenDressesCategoryC());
    }

    /// <summary>
    /// Rebuilds the selection list with the dress items and wires each cell's click handler to
    /// ChangeDress or to an unlock dialog.
    /// </summary>
    private IEnumerator OpenDressesCategoryC()
    {
        // The show animation starts right away, and the list contents change only after the 0.4
        // second wait that follows.
        this.scrollHolder.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(0.4f);
        // Clearing and deselecting come before the template is reconfigured and cloned. Each clone
        // copies the template's current state, so a lit marker on the template would otherwise be
        // duplicated into every new cell.
        this.CleanScroll();
        this.DeselectCategories();
        this.DeselectChoices();
        // Marks the dress category button. This relies on a "DressCategory" child existing under
        // the category content.
        this.categoryScroll.Find("DressCategory/Selected").gameObject.SetActive(true);
        // Item 0 reuses the template cell in place. An empty items list makes items[0] throw here,
        // so each category needs at least one item.
        this.selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = this.dressesCategoryData.items[0].icon;
        // Both overlays are set explicitly in every branch because the template still shows
        // whatever the previous category left on it. Only coin-locked items write their price into
        // LockedCoins/Text.
        if (this.dressesCategoryData.items[0].Locked)
        {
            if (this.dressesCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
            }
            else
            {
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                this.selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = this.dressesCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        // The template is reused on every open of every category. Without clearing, each open
        // would add another handler, and one click would also run handlers from earlier lists.
        // RemoveAllListeners clears only listeners added from script.
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener((() =>
        {
            // Locked is read when the click happens, not when the list is built. After an unlock
            // through the dialog, the next click on the same cell wears the item without a
            // rebuild.
            if (!this.dressesCategoryData.items[0].Locked)
            {
                this.ChangeDress(this.dressesCategoryData.items[0]);
                this.DeselectChoices();
                // Every marker is cleared first and then only the clicked cell's marker is lit, so
                // at most one choice looks selected.
                this.selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
            else if (this.dressesCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                // Ad2Func is called before the dialog in both locked branches.
                AndroidTool.single.Ad2Func();
                // Arguments are title, message, confirm callback and a no-op cancel callback.
                // Confirming clears Locked, saves the category and hides both overlays on the
                // cell. The dress is not worn until the cell is clicked again.
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("解锁服装", "是否观看广告解锁服装?", (() =>
                {
                    this.dressesCategoryData.items[0].Locked = false;
                    this.dressesCategoryData.SaveUnlocked();
                    this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                    this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                }), (() => { }));
            }
            else
            {
                AndroidTool.single.Ad2Func();
                // The price shown in the message is the item's coins value concatenated into the
                // text.
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.dressesCategoryData.items[0].coins + " 金币?", (() =>
                {
                    // SpendCoins reports success as a bool. For example, with a price of 50 and a
                    // balance of 30 it returns false and the no-coins dialog opens instead. Only a
                    // true result unlocks and saves.
                    if (GameBalance.Instance.SpendCoins(this.dressesCategoryData.items[0].coins))
                    {
                        this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                        this.dressesCategoryData.items[0].Locked = false;
                        this.dressesCategoryData.SaveUnlocked();
                    }
                    else
                    {
                        // In the dress category, Ad2Func is called a second time before the
                        // no-coins dialog. The pants, skirt, shirt and shoes handlers open that
                        // dialog directly.
                        AndroidTool.single.Ad2Func();
                        // Confirming passes GameBalance.Instance.AddCoins as the callback of
                        // CallAdEvent with VideoClick. Cancel does nothing.
                        this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                    }
                }), (() => { }));
            }
        }));
        // Index 0 is already handled by the template, so clones start at 1. With a single item the
        // loop does not run and the list is only the template.
        for (int index = 1; index < this.dressesCategoryData.items.Count; ++index)
        {
            // Instantiate copies the template as it is now: sprite, overlays and the cleared
            // marker. That is why every field of the clone is set again below.
            GameObject cell = Instantiate(this.selectionScroll.GetChild(0).gameObject);
            // A C# for loop shares one variable across iterations. Without this per-iteration
            // copy, every handler would read the final value, which equals items.Count. For
            // example, 4 items would make every click index item 4 and throw.
            int magicIndex = index;
            // Passing false keeps the clone's local layout values under the content, and the clone
            // is appended as the last sibling.
            cell.transform.SetParent(this.selectionScroll, false);
            cell.transform.GetChild(0).GetComponent<Image>().sprite = this.dressesCategoryData.items[index].icon;
            if (this.dressesCategoryData.items[index].Locked)
            {
                if (this.dressesCategoryData.items[index].lockType == DressUpItem.LockType.Video)
                {
                    cell.transform.Find("LockedVideo").gameObject.SetActive(true);
                    cell.transform.Find("LockedCoins").gameObject.SetActive(false);
                }
                else
                {
                    cell.transform.Find("LockedCoins").gameObject.SetActive(true);
                    cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                    cell.transform.Find("LockedCoins/Text").GetComponent<Text>().text = this.dressesCategoryData.items[index].coins.ToString();
                }
            }
            else
            {
                cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                cell.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            // The clone carries no script-added listeners of its own, but clearing first means
            // each cell ends up with exactly the one handler added next.
            cell.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.GetComponent<Button>().onClick.AddListener((() =>
            {
                if (!this.dressesCategoryData.items[magicIndex].Locked)
                {
                    this.ChangeDress(this.dressesCategoryData.items[magicIndex]);
                    this.DeselectChoices();
                    // GetChild(magicIndex) relies on the cell's sibling index matching its item
                    // index. That holds at click time, after the cells destroyed by CleanScroll
                    // have been removed at the end of the rebuild frame.
                    this.selectionScroll.GetChild(magicIndex).GetChild(1).gameObject.SetActive(true);
                }
                else if (this.dressesCategoryData.items[magicIndex].lockType == DressUpItem.LockType.Video)
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                    {
                        this.dressesCategoryData.items[magicIndex].Locked = false;
                        this.dressesCategoryData.SaveUnlocked();
                        // The same lookup by sibling index hides this cell's overlays after a
                        // confirmed unlock.
                        this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                    }), (() => { }));
                }
                else
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.dressesCategoryData.items[magicIndex].coins + " 金币?", (() =>
                    {
                        // On success the overlays are hidden before the lock flag is cleared and
                        // saved. Both happen inside the same callback, so the order makes no
                        // visible difference.
                        if (GameBalance.Instance.SpendCoins(this.dressesCategoryData.items[magicIndex].coins))
                        {
                            this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                            this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                            this.dressesCategoryData.items[magicIndex].Locked = false;
                            this.dressesCategoryData.SaveUnlocked();
                        }
                        else
                        {
                            AndroidTool.single.Ad2Func();
                            this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                        }
                    }), (() => { }));
                }
            }));
        }
        // The ScrollRect sits on the scroll view two levels above the content. Setting both
        // normalized axes to 1 puts a vertical list back at its top for the new category.
        this.selectionScroll.transform.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Wears a dress. It shows only the dress holder among the body holders and updates the item
    /// count. For example, from pants with shirt (itemsUsed 2) this adds 1 for the dress and
    /// removes 1 each for shirt and pants, leaving 1.
    /// </summary>
    private void ChangeDress(DressUpItem dress)
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        // The counter is shared with the other Change methods, so the phrase plays on every fifth
        // change in any category.
        ++itemsChanged;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play_RandomPhrase();
        // Dresses use the full particle effect with its Animator. The other categories play a
        // single ParticleSystem.
        PlayParticle();
        // Only the dress and the outfit type change. The pants, shirt and skirt stored in
        // currentOutfit keep their earlier values.
        GlobalVariables.currentOutfit.dress = dress;
        GlobalVariables.currentOutfit.type = OutfitType.Dress;
        // Hiding every child first ensures only one dress mesh is active after the change.
        foreach (Transform child in this.dressesHolder)
            child.gameObject.SetActive(false);
        // Pants, shirt and skirt are hidden by switching off their holders only. Their chosen
        // children keep activeSelf, so a later ChangePants or ChangeSkirt finds that shirt still
        // selected and shows it again.
        this.dressesHolder.gameObject.SetActive(true);
        this.pantsHolder.gameObject.SetActive(false);
        this.shirtsHolder.gameObject.SetActive(false);
        this.skirtsHolder.gameObject.SetActive(false);
        // indexOfMesh selects the mesh child, and the item's material is then assigned to that
        // child's SkinnedMeshRenderer.
        this.dressesHolder.GetChild(dress.indexOfMesh).gameObject.SetActive(true);
        this.dressesHolder.GetChild(dress.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = dress.material;
        // The dress is counted only on the first dress in a row. Switching from one dress to
        // another leaves itemsUsed unchanged.
        if (!this.bDress)
        {
            this.bDress = true;
            ++GlobalVariables.itemsUsed;
        }
        // A dress replaces skirt, shirt and pants, so each of them that was counted is uncounted
        // once. Shoes are not affected.
        if (this.bSkirt)
        {
            this.bSkirt = false;
            --GlobalVariables.itemsUsed;
        }
        if (this.bShirt)
        {
            this.bShirt = false;
            --GlobalVariables.itemsUsed;
        }
        if (!this.bPants)
            return;
        this.bPants = false;
        --GlobalVariables.itemsUsed;
    }

    /// <summary>
    /// Button entry point for pants. It plays the optional click sound and starts the rebuild
    /// coroutine.
    /// </summary>
    public void OpenPantsCategory()
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        this.StartCoroutine(this.OpenPantsCategoryC());
    }

    /// <summary>
    /// Rebuilds the selection list with the pants items. Unlocked clicks go to ChangePants, and
    /// locked clicks open the unlock dialogs.
    /// </summary>
    private IEnumerator OpenPantsCategoryC()
    {
        this.scrollHolder.GetComponent<Animator>().SetTrigger("show");
        // The list is rebuilt 0.4 seconds after the show trigger. A second category button pressed
        // during the wait starts a second coroutine that rebuilds again after its own wait.
        yield return new WaitForSeconds(0.4f);
        this.CleanScroll();
        this.DeselectCategories();
        this.DeselectChoices();
        // Marks the pants category button, which must have the child path PantsCategory/Selected.
        this.categoryScroll.Find("PantsCategory/Selected").gameObject.SetActive(true);
        // The template cell becomes the first pants item. An empty pants list throws at items[0].
        this.selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = this.pantsCategoryData.items[0].icon;
        if (this.pantsCategoryData.items[0].Locked)
        {
            if (this.pantsCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
            }
            else
            {
                // Coin-locked cells show LockedCoins with the price text. Video-locked cells show
                // LockedVideo instead.
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                this.selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = this.pantsCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        // Listeners left from the previously opened category are dropped before the pants handler
        // is attached.
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener((() =>
        {
            if (!this.pantsCategoryData.items[0].Locked)
            {
                // ChangePants is public and also puts on a default shirt when none is showing.
                this.ChangePants(this.pantsCategoryData.items[0]);
                this.DeselectChoices();
                this.selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
            else if (this.pantsCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                // For video-locked pants, Ad2Func runs and then a dialog whose confirm callback
                // unlocks and saves.
                AndroidTool.single.Ad2Func();
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                {
                    this.pantsCategoryData.items[0].Locked = false;
                    this.pantsCategoryData.SaveUnlocked();
                    this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                    this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                }), (() => { }));
            }
            else
            {
                AndroidTool.single.Ad2Func();
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.pantsCategoryData.items[0].coins + " 金币?", (() =>
                {
                    // When SpendCoins returns false, the pants handler opens the no-coins dialog
                    // without calling Ad2Func first.
                    if (GameBalance.Instance.SpendCoins(this.pantsCategoryData.items[0].coins))
                    {
                        this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                        this.pantsCategoryData.items[0].Locked = false;
                        this.pantsCategoryData.SaveUnlocked();
                    }
                    else
                        this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                }), (() => { }));
            }
        }));
        // Each remaining pants item gets a clone of the template, starting at item 1.
        for (int index = 1; index < this.pantsCategoryData.items.Count; ++index)
        {
            GameObject cell = Instantiate(this.selectionScroll.GetChild(0).gameObject);
            // Each closure needs its own index copy, because the loop variable has reached
            // items.Count by the time any click happens.
            int magicIndex = index;
            cell.transform.SetParent(this.selectionScroll, false);
            cell.transform.GetChild(0).GetComponent<Image>().sprite = this.pantsCategoryData.items[index].icon;
            if (this.pantsCategoryData.items[index].Locked)
            {
                if (this.pantsCategoryData.items[index].lockType == DressUpItem.LockType.Video)
                {
                    cell.transform.Find("LockedVideo").gameObject.SetActive(true);
                    cell.transform.Find("LockedCoins").gameObject.SetActive(false);
                }
                else
                {
                    cell.transform.Find("LockedCoins").gameObject.SetActive(true);
                    cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                    // Only coin-locked cells show a price. Their text is the item's coins value.
                    cell.transform.Find("LockedCoins/Text").GetComponent<Text>().text = this.pantsCategoryData.items[index].coins.ToString();
                }
            }
            else
            {
                cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                cell.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            cell.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.GetComponent<Button>().onClick.AddListener((() =>
            {
                if (!this.pantsCategoryData.items[magicIndex].Locked)
                {
                    this.ChangePants(this.pantsCategoryData.items[magicIndex]);
                    this.DeselectChoices();
                    // Lights the marker on the clicked cell, found by the same index as the item.
                    this.selectionScroll.GetChild(magicIndex).GetChild(1).gameObject.SetActive(true);
                }
                else if (this.pantsCategoryData.items[magicIndex].lockType == DressUpItem.LockType.Video)
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                    {
                        // Confirming the video dialog unlocks this pants item and saves the whole
                        // pants category at once.
                        this.pantsCategoryData.items[magicIndex].Locked = false;
                        this.pantsCategoryData.SaveUnlocked();
                        this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                    }), (() => { }));
                }
                else
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.pantsCategoryData.items[magicIndex].coins + " 金币?", (() =>
                    {
                        // The coin cost is read from the item at click time. A change to coins
                        // between building and clicking therefore uses the newer value.
                        if (GameBalance.Instance.SpendCoins(this.pantsCategoryData.items[magicIndex].coins))
                        {
                            this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                            this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                            this.pantsCategoryData.items[magicIndex].Locked = false;
                            this.pantsCategoryData.SaveUnlocked();
                        }
                        else
                            this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "没有足够的金币. 是否观看视频广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                    }), (() => { }));
                }
            }));
        }
        // Resets the scroll position so the new pants list starts at its top.
        this.selectionScroll.transform.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Wears pants together with a shirt. The outfit becomes PantsAndShirt, and the dress and skirt
    /// holders are hidden.
    /// </summary>
    public void ChangePants(DressUpItem pants)
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        ++itemsChanged;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play_RandomPhrase();
        // Pants and skirts share one particle system.
        PlayPantsSkirtParticle();
        GlobalVariables.currentOutfit.pants = pants;
        GlobalVariables.currentOutfit.type = OutfitType.PantsAndShirt;
        // Hides every pants mesh so only the chosen pair will be active.
        foreach (Transform child in this.pantsHolder)
            child.gameObject.SetActive(false);
        // Checks activeSelf on each shirt child, regardless of whether the shirt holder is on. A
        // shirt chosen before a dress still counts as showing here, so it returns instead of the
        // default.
        if (this.shirtsHolder.OfType<Transform>().All(t => t.gameObject.activeSelf == false))
        {
            // FirstOrDefault returns the first item marked isDefault, or null when none is. A null
            // result falls back to items[0]. For example, with items [A, B(default), C], shirt B
            // is shown.
            var shirt = this.shirtsCategoryData.items.FirstOrDefault(c => c.isDefault);
            if (shirt == null)
            {
                // Shows item 0's mesh with its material and records it as the current shirt.
                shirtsHolder.GetChild(shirtsCategoryData.items[0].indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = shirtsCategoryData.items[0];
                shirtsHolder.GetChild(shirtsCategoryData.items[0].indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirtsCategoryData.items[0].material;
            }
            else
            {
                shirtsHolder.GetChild(shirt.indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = shirt;
                shirtsHolder.GetChild(shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirt.material;
            }
        }
        // Holders are set after the shirt fallback, so the shirt holder is switched on whether the
        // shirt was kept or newly chosen.
        this.pantsHolder.gameObject.SetActive(true);
        this.skirtsHolder.gameObject.SetActive(false);
        this.dressesHolder.gameObject.SetActive(false);
        this.shirtsHolder.gameObject.SetActive(true);
        // The chosen pants mesh is activated by indexOfMesh and given the item's material.
        this.pantsHolder.GetChild(pants.indexOfMesh).gameObject.SetActive(true);
        this.pantsHolder.GetChild(pants.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = pants.material;
        // Pants are counted once, and so is the shirt that shows with them. A dress or skirt that
        // was counted is uncounted, since neither can be worn with pants.
        if (!this.bPants)
        {
            this.bPants = true;
            ++GlobalVariables.itemsUsed;
        }
        if (!this.bShirt)
        {
            this.bShirt = true;
            ++GlobalVariables.itemsUsed;
        }
        if (this.bDress)
        {
            this.bDress = false;
            --GlobalVariables.itemsUsed;
        }
        if (!this.bSkirt)
            return;
        this.bSkirt = false;
        --GlobalVariables.itemsUsed;
    }

    public void OpenSkirtsCategory()
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        this.StartCoroutine(this.OpenSkirtsCategoryC());
    }

    private IEnumerator OpenSkirtsCategoryC()
    {
        this.scrollHolder.GetComponent<Animator>().SetTrigger("show");
        yield return new WaitForSeconds(0.4f);
        this.CleanScroll();
        this.DeselectCategories();
        this.DeselectChoices();
        this.categoryScroll.Find("SkirtCategory/Selected").gameObject.SetActive(true);
        this.selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = this.skirtsCategoryData.items[0].icon;
        if (this.skirtsCategoryData.items[0].Locked)
        {
            if (this.skirtsCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
            }
            else
            {
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                this.selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = this.skirtsCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener((() =>
        {
            if (!this.skirtsCategoryData.items[0].Locked)
            {
                this.ChangeSkirt(this.skirtsCategoryData.items[0]);
                this.DeselectChoices();
                this.selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
            else if (this.skirtsCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                AndroidTool.single.Ad2Func();
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("服装未解锁", "观看视频广告获取服装?", (() =>
                {
                    this.skirtsCategoryData.items[0].Locked = false;
                    this.skirtsCategoryData.SaveUnlocked();
                    this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                    this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                }), (() => { }));
            }
            else
            {
                AndroidTool.single.Ad2Func();
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁花费 " + this.skirtsCategoryData.items[0].coins + " 金币服装?", (() =>
                {
                    if (GameBalance.Instance.SpendCoins(this.skirtsCategoryData.items[0].coins))
                    {
                        this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                        this.skirtsCategoryData.items[0].Locked = false;
                        this.skirtsCategoryData.SaveUnlocked();
                    }
                    else
                        this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "没有足够的金币. 是否观看视频广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                }), (() => { }));
            }
        }));
        for (int index = 1; index < this.skirtsCategoryData.items.Count; ++index)
        {
            GameObject cell = Instantiate(this.selectionScroll.GetChild(0).gameObject);
            int magicIndex = index;
            cell.transform.SetParent(this.selectionScroll, false);
            cell.transform.GetChild(0).GetComponent<Image>().sprite = this.skirtsCategoryData.items[index].icon;
            if (this.skirtsCategoryData.items[index].Locked)
            {
                if (this.skirtsCategoryData.items[index].lockType == DressUpItem.LockType.Video)
                {
                    cell.transform.Find("LockedVideo").gameObject.SetActive(true);
                    cell.transform.Find("LockedCoins").gameObject.SetActive(false);
                }
                else
                {
                    cell.transform.Find("LockedCoins").gameObject.SetActive(true);
                    cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                    cell.transform.Find("LockedCoins/Text").GetComponent<Text>().text = this.skirtsCategoryData.items[index].coins.ToString();
                }
            }
            else
            {
                cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                cell.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            cell.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.GetComponent<Button>().onClick.AddListener((() =>
            {
                if (!this.skirtsCategoryData.items[magicIndex].Locked)
                {
                    this.ChangeSkirt(this.skirtsCategoryData.items[magicIndex]);
                    this.DeselectChoices();
                    this.selectionScroll.GetChild(magicIndex).GetChild(1).gameObject.SetActive(true);
                }
                else if (this.skirtsCategoryData.items[magicIndex].lockType == DressUpItem.LockType.Video)
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                    {
                        this.skirtsCategoryData.items[magicIndex].Locked = false;
                        this.skirtsCategoryData.SaveUnlocked();
                        this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                    }), (() => { }));
                }
                else
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.skirtsCategoryData.items[magicIndex].coins + " 金币?", (() =>
                    {
                        if (GameBalance.Instance.SpendCoins(this.skirtsCategoryData.items[magicIndex].coins))
                        {
                            this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                            this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                            this.skirtsCategoryData.items[magicIndex].Locked = false;
                            this.skirtsCategoryData.SaveUnlocked();
                        }
                        else
                            this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                    }), (() => { }));
                }
            }));
        }
        this.selectionScroll.transform.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Wears a skirt with a shirt. The outfit becomes SkirtAndShirt, and the pants and dress
    /// holders are hidden.
    /// </summary>
    public void ChangeSkirt(DressUpItem skirt)
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        ++itemsChanged;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play_RandomPhrase();
        // A skirt change plays the same particle system as pants.
        PlayPantsSkirtParticle();
        GlobalVariables.currentOutfit.skirt = skirt;
        // The pants value stored in currentOutfit is left as it was. Only the type tells that a
        // skirt is worn.
        GlobalVariables.currentOutfit.type = OutfitType.SkirtAndShirt;
        // Every skirt mesh is switched off before the chosen one is switched on.
        foreach (Transform child in this.skirtsHolder)
        {
            child.gameObject.SetActive(false);
        }
        // Like ChangePants, this looks only at shirt children's own activeSelf. A shirt kept
        // through a dress is reused, and otherwise the default or item 0 is shown.
        if (this.shirtsHolder.OfType<Transform>().All<Transform>(t => t.gameObject.activeSelf == false))
        {
            // Falls back to shirts item 0 when no shirt is flagged isDefault. The shirts list must
            // then contain at least one item.
            var shirt = this.shirtsCategoryData.items.FirstOrDefault(c => c.isDefault);
            if (shirt == null)
            {
                this.shirtsHolder.GetChild(this.shirtsCategoryData.items[0].indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = this.shirtsCategoryData.items[0];
                this.shirtsHolder.GetChild(this.shirtsCategoryData.items[0].indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = this.shirtsCategoryData.items[0].material;
            }
            else
            {
                this.shirtsHolder.GetChild(shirt.indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.shirt = shirt;
                this.shirtsHolder.GetChild(shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirt.material;
            }
        }
        // Pants are hidden by their holder only, so the last pants mesh stays selected for a later
        // return to pants or for ChangeShirt's check.
        this.pantsHolder.gameObject.SetActive(false);
        this.skirtsHolder.gameObject.SetActive(true);
        this.shirtsHolder.gameObject.SetActive(true);
        this.dressesHolder.gameObject.SetActive(false);
        // The skirt mesh is activated and given the item's material through its
        // SkinnedMeshRenderer.
        this.skirtsHolder.GetChild(skirt.indexOfMesh).gameObject.SetActive(true);
        this.skirtsHolder.GetChild(skirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = skirt.material;
        // From pants with shirt (itemsUsed 2): the skirt adds 1 (3), the shirt is already counted
        // (3), and the pants are uncounted (2). From a dress (1): skirt and shirt add 2 (3), and
        // the dress is uncounted (2).
        if (!this.bSkirt)
        {
            ++GlobalVariables.itemsUsed;
            this.bSkirt = true;
        }
        if (!this.bShirt)
        {
            ++GlobalVariables.itemsUsed;
            this.bShirt = true;
        }
        if (this.bPants)
        {
            this.bPants = false;
            --GlobalVariables.itemsUsed;
        }
        // The dress is uncounted last, and only if it was counted.
        if (!this.bDress)
            return;
        this.bDress = false;
        --GlobalVariables.itemsUsed;
    }

    /// <summary>
    /// Button entry point for shirts. It plays the optional click sound and starts the rebuild
    /// coroutine.
    /// </summary>
    public void OpenShirtsCategory()
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        this.StartCoroutine(this.OpenShirtsCategoryC());
    }

    /// <summary>
    /// Rebuilds the selection list with the shirt items. Unlocked clicks go to ChangeShirt.
    /// </summary>
    private IEnumerator OpenShirtsCategoryC()
    {
        this.scrollHolder.GetComponent<Animator>().SetTrigger("show");
        // Waits 0.4 seconds after the show trigger before the old list is cleared.
        yield return new WaitForSeconds(0.4f);
        this.CleanScroll();
        this.DeselectCategories();
        this.DeselectChoices();
        // Marks the shirt category button, found through ShirtCategory/Selected.
        this.categoryScroll.Find("ShirtCategory/Selected").gameObject.SetActive(true);
        // The template becomes the first shirt item. An empty shirts list throws at items[0].
        this.selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = this.shirtsCategoryData.items[0].icon;
        if (this.shirtsCategoryData.items[0].Locked)
        {
            if (this.shirtsCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
            }
            else
            {
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                this.selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = this.shirtsCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        // Clears script-added listeners from the template before attaching the shirt handler.
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener((() =>
        {
            if (!this.shirtsCategoryData.items[0].Locked)
            {
                // ChangeShirt decides from the current outfit whether pants or a skirt go with the
                // shirt.
                this.ChangeShirt(this.shirtsCategoryData.items[0]);
                this.DeselectChoices();
                this.selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
            else if (this.shirtsCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                AndroidTool.single.Ad2Func();
                // Confirming unlocks and saves shirt item 0 and hides its overlays. Cancel does
                // nothing.
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                {
                    this.shirtsCategoryData.items[0].Locked = false;
                    this.shirtsCategoryData.SaveUnlocked();
                    this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                    this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                }), (() => { }));
            }
            else
            {
                AndroidTool.single.Ad2Func();
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.shirtsCategoryData.items[0].coins + " 金币?", (() =>
                {
                    // Coins are deducted only on success. A failed spend opens the no-coins dialog
                    // with the same ad callback as the other categories.
                    if (GameBalance.Instance.SpendCoins(this.shirtsCategoryData.items[0].coins))
                    {
                        this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                        this.shirtsCategoryData.items[0].Locked = false;
                        this.shirtsCategoryData.SaveUnlocked();
                    }
                    else
                        this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                }), (() => { }));
            }
        }));
        // Clones a cell for each shirt after the first.
        for (int index = 1; index < this.shirtsCategoryData.items.Count; ++index)
        {
            GameObject cell = Instantiate(this.selectionScroll.GetChild(0).gameObject);
            // The per-iteration copy keeps each handler bound to its own shirt index.
            int magicIndex = index;
            cell.transform.SetParent(this.selectionScroll, false);
            cell.transform.GetChild(0).GetComponent<Image>().sprite = this.shirtsCategoryData.items[index].icon;
            if (this.shirtsCategoryData.items[index].Locked)
            {
                if (this.shirtsCategoryData.items[index].lockType == DressUpItem.LockType.Video)
                {
                    cell.transform.Find("LockedVideo").gameObject.SetActive(true);
                    cell.transform.Find("LockedCoins").gameObject.SetActive(false);
                }
                else
                {
                    cell.transform.Find("LockedCoins").gameObject.SetActive(true);
                    cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                    // Writes the coin price on coin-locked shirt cells.
                    cell.transform.Find("LockedCoins/Text").GetComponent<Text>().text = this.shirtsCategoryData.items[index].coins.ToString();
                }
            }
            else
            {
                cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                cell.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            cell.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.GetComponent<Button>().onClick.AddListener((() =>
            {
                if (!this.shirtsCategoryData.items[magicIndex].Locked)
                {
                    this.ChangeShirt(this.shirtsCategoryData.items[magicIndex]);
                    this.DeselectChoices();
                    // Lights this cell's marker after clearing the others.
                    this.selectionScroll.GetChild(magicIndex).GetChild(1).gameObject.SetActive(true);
                }
                else if (this.shirtsCategoryData.items[magicIndex].lockType == DressUpItem.LockType.Video)
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                    {
                        this.shirtsCategoryData.items[magicIndex].Locked = false;
                        this.shirtsCategoryData.SaveUnlocked();
                        // Writes the unlocked shirt's index to the Unity console.
                        Debug.Log("CUvam unlock za shirt " + magicIndex.ToString());
                        this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                    }), (() => { }));
                }
                else
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.shirtsCategoryData.items[magicIndex].coins + " 金币?", (() =>
                    {
                        // SpendCoins decides the unlock. On true the overlays are hidden, the lock
                        // is cleared and the category is saved.
                        if (GameBalance.Instance.SpendCoins(this.shirtsCategoryData.items[magicIndex].coins))
                        {
                            this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                            this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                            this.shirtsCategoryData.items[magicIndex].Locked = false;
                            this.shirtsCategoryData.SaveUnlocked();
                        }
                        else
                            this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                    }), (() => { }));
                }
            }));
        }
        // Puts the new shirt list back at its start position.
        this.selectionScroll.transform.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Wears a shirt. The shirt goes with the current skirt or with pants, and pants are put on
    /// when none have ever been shown.
    /// </summary>
    public void ChangeShirt(DressUpItem shirt)
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        ++itemsChanged;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play_RandomPhrase();
        // Shirts use their own particle system.
        PlayShirtParticle();
        GlobalVariables.currentOutfit.shirt = shirt;
        // A skirt or pants outfit keeps its type. Any other type, such as Dress, becomes
        // PantsAndShirt.
        if (GlobalVariables.currentOutfit.type != OutfitType.PantsAndShirt && GlobalVariables.currentOutfit.type != OutfitType.SkirtAndShirt)
            GlobalVariables.currentOutfit.type = OutfitType.PantsAndShirt;
        // Every shirt mesh is switched off before the chosen shirt is shown.
        foreach (Transform child in this.shirtsHolder)
            child.gameObject.SetActive(false);
        // Checks pants children's own activeSelf. When no pants mesh has ever been switched on,
        // the type is forced to PantsAndShirt, even if it was SkirtAndShirt, and the default pants
        // or item 0 are shown.
        if (this.pantsHolder.OfType<Transform>().All(t => t.gameObject.activeSelf == false))
        {
            GlobalVariables.currentOutfit.type = OutfitType.PantsAndShirt;
            // First pants item flagged isDefault, or null, which falls back to pants item 0.
            var pants = this.pantsCategoryData.items.FirstOrDefault(c => c.isDefault);
            if (pants == null)
            {
                pantsHolder.GetChild(pantsCategoryData.items[0].indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.pants = pantsCategoryData.items[0];
                pantsHolder.GetChild(pantsCategoryData.items[0].indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = pantsCategoryData.items[0].material;
            }
            else
            {
                pantsHolder.GetChild(pants.indexOfMesh).gameObject.SetActive(true);
                GlobalVariables.currentOutfit.pants = pants;
                pantsHolder.GetChild(pants.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = pants.material;
            }
        }
        // pantsHolder is switched on only for pants with a shirt, so a skirt kept above shows
        // without the pants worn before it. skirtsHolder is left as it was.
        this.pantsHolder.gameObject.SetActive(GlobalVariables.currentOutfit.type == OutfitType.PantsAndShirt);
        // The shirt holder is switched on here because a preceding ChangeDress hides it.
        this.shirtsHolder.gameObject.SetActive(true);
        this.dressesHolder.gameObject.SetActive(false);
        // Shows the chosen shirt mesh and assigns its material.
        this.shirtsHolder.GetChild(shirt.indexOfMesh).gameObject.SetActive(true);
        this.shirtsHolder.GetChild(shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shirt.material;
        // A shirt adds to itemsUsed once, and replaces a counted dress. Pants that show with it,
        // the default ones put on above or those worn before a dress, are counted too.
        if (!this.bShirt)
        {
            this.bShirt = true;
            ++GlobalVariables.itemsUsed;
        }
        // From a dress (itemsUsed 1) with earlier pants still selected: the shirt adds 1 (2), the
        // pants add 1 (3), and the dress is uncounted (2). From skirt with shirt (2): nothing
        // changes, since the shirt is counted and the type is not PantsAndShirt.
        if (GlobalVariables.currentOutfit.type == OutfitType.PantsAndShirt && !this.bPants)
        {
            this.bPants = true;
            ++GlobalVariables.itemsUsed;
        }
        // The dress is uncounted only if it was counted before.
        if (!this.bDress)
            return;
        this.bDress = false;
        --GlobalVariables.itemsUsed;
    }

    /// <summary>
    /// Button entry point for shoes. It plays the optional click sound and starts the rebuild
    /// coroutine.
    /// </summary>
    public void OpenShoesCategory()
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        this.StartCoroutine(this.OpenShoesCategoryC());
    }

    /// <summary>
    /// Rebuilds the selection list with the shoe items. Unlocked clicks go to ChangeShoes.
    /// </summary>
    private IEnumerator OpenShoesCategoryC()
    {
        this.scrollHolder.GetComponent<Animator>().SetTrigger("show");
        // Clearing waits 0.4 seconds after the show trigger, like every other category.
        yield return new WaitForSeconds(0.4f);
        this.CleanScroll();
        this.DeselectCategories();
        this.DeselectChoices();
        // Marks the shoes category button through ShoesCategory/Selected.
        this.categoryScroll.Find("ShoesCategory/Selected").gameObject.SetActive(true);
        // The template becomes the first shoe item. An empty shoes list throws at items[0].
        this.selectionScroll.GetChild(0).GetChild(0).GetComponent<Image>().sprite = this.shoesCategoryData.items[0].icon;
        if (this.shoesCategoryData.items[0].Locked)
        {
            if (this.shoesCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
            }
            else
            {
                this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(true);
                this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                this.selectionScroll.GetChild(0).Find("LockedCoins/Text").GetComponent<Text>().text = this.shoesCategoryData.items[0].coins.ToString();
            }
        }
        else
        {
            this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
            this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
        }
        // Clears earlier script-added listeners so only the shoe handler runs on the template.
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.selectionScroll.GetChild(0).GetComponent<Button>().onClick.AddListener((() =>
        {
            if (!this.shoesCategoryData.items[0].Locked)
            {
                // ChangeShoes touches only the shoes holder, so the rest of the outfit stays as it
                // is.
                this.ChangeShoes(this.shoesCategoryData.items[0]);
                this.DeselectChoices();
                this.selectionScroll.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
            else if (this.shoesCategoryData.items[0].lockType == DressUpItem.LockType.Video)
            {
                AndroidTool.single.Ad2Func();
                // Confirming unlocks and saves shoe item 0 and hides both overlays on the template
                // cell.
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("解锁服装", "是否观看广告解锁服装?", (() =>
                {
                    this.shoesCategoryData.items[0].Locked = false;
                    this.shoesCategoryData.SaveUnlocked();
                    this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                    this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                }), (() => { }));
            }
            else
            {
                AndroidTool.single.Ad2Func();
                this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.shoesCategoryData.items[0].coins + " 金币?", (() =>
                {
                    // The no-coins dialog opens only when SpendCoins returns false.
                    if (GameBalance.Instance.SpendCoins(this.shoesCategoryData.items[0].coins))
                    {
                        this.selectionScroll.GetChild(0).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(0).Find("LockedCoins").gameObject.SetActive(false);
                        this.shoesCategoryData.items[0].Locked = false;
                        this.shoesCategoryData.SaveUnlocked();
                    }
                    else
                        this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                }), (() => { }));
            }
        }));
        // Clones a cell for each shoe item after the first.
        for (int index = 1; index < this.shoesCategoryData.items.Count; ++index)
        {
            GameObject cell = Instantiate(this.selectionScroll.GetChild(0).gameObject);
            // A separate copy per iteration keeps each click bound to its own shoe.
            int magicIndex = index;
            cell.transform.SetParent(this.selectionScroll, false);
            cell.transform.GetChild(0).GetComponent<Image>().sprite = this.shoesCategoryData.items[index].icon;
            if (this.shoesCategoryData.items[index].Locked)
            {
                if (this.shoesCategoryData.items[index].lockType == DressUpItem.LockType.Video)
                {
                    cell.transform.Find("LockedVideo").gameObject.SetActive(true);
                    cell.transform.Find("LockedCoins").gameObject.SetActive(false);
                }
                else
                {
                    cell.transform.Find("LockedCoins").gameObject.SetActive(true);
                    cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                    // Coin-locked shoe cells display their price.
                    cell.transform.Find("LockedCoins/Text").GetComponent<Text>().text = this.shoesCategoryData.items[index].coins.ToString();
                }
            }
            else
            {
                cell.transform.Find("LockedVideo").gameObject.SetActive(false);
                cell.transform.Find("LockedCoins").gameObject.SetActive(false);
            }
            cell.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.GetComponent<Button>().onClick.AddListener((() =>
            {
                if (!this.shoesCategoryData.items[magicIndex].Locked)
                {
                    this.ChangeShoes(this.shoesCategoryData.items[magicIndex]);
                    this.DeselectChoices();
                    // Highlights the clicked shoe cell by its sibling index.
                    this.selectionScroll.GetChild(magicIndex).GetChild(1).gameObject.SetActive(true);
                }
                else if (this.shoesCategoryData.items[magicIndex].lockType == DressUpItem.LockType.Video)
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?", (() =>
                    {
                        this.shoesCategoryData.items[magicIndex].Locked = false;
                        this.shoesCategoryData.SaveUnlocked();
                        this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                        this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                    }), (() => { }));
                }
                else
                {
                    AndroidTool.single.Ad2Func();
                    this.canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费" + this.shoesCategoryData.items[magicIndex].coins + " 金币?", (() =>
                    {
                        // A successful spend hides the overlays, clears the lock and saves the
                        // shoes category.
                        if (GameBalance.Instance.SpendCoins(this.shoesCategoryData.items[magicIndex].coins))
                        {
                            this.selectionScroll.GetChild(magicIndex).Find("LockedVideo").gameObject.SetActive(false);
                            this.selectionScroll.GetChild(magicIndex).Find("LockedCoins").gameObject.SetActive(false);
                            this.shoesCategoryData.items[magicIndex].Locked = false;
                            this.shoesCategoryData.SaveUnlocked();
                        }
                        else
                            this.canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", (() => AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins)), (() => { }));
                    }), (() => { }));
                }
            }));
        }
        // Resets the list position for the shoes category.
        this.selectionScroll.transform.parent.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
    }

    /// <summary>
    /// Wears a pair of shoes, replacing any earlier pair. It is independent of the dress, pants,
    /// skirt and shirt handling.
    /// </summary>
    public void ChangeShoes(DressUpItem shoes)
    {
        if (SoundManager.Instance != null)
            SoundManager.Instance.Play_DressUpButtonClick();
        ++itemsChanged;
        if (itemsChanged % 5 == 0 && SoundManager.Instance != null)
            SoundManager.Instance.Play_RandomPhrase();
        // Shoes play their own particle system.
        PlayShoesParticle();
        GlobalVariables.currentOutfit.shoes = shoes;
        foreach (Transform child in this.shoesHolder)
            child.gameObject.SetActive(false);
        // The holder is switched on every time, although no other method in this class switches it
        // off.
        this.shoesHolder.gameObject.SetActive(true);
        // Shows the chosen shoe mesh and gives it the item's material.
        this.shoesHolder.GetChild(shoes.indexOfMesh).gameObject.SetActive(true);
        this.shoesHolder.GetChild(shoes.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = shoes.material;
        // Shoes add 1 to itemsUsed on the first pair only. No other method here ever uncounts
        // them.
        if (this.bShoes)
            return;
        ++GlobalVariables.itemsUsed;
        this.bShoes = true;
    }

    /// <summary>
    /// Loads the "HireStylist" scene through the MenuManager on the Canvas, using its transition.
    /// </summary>
    public void HireStylist()
    {
        this.canvas.GetComponent<MenuManager>().LoadSceneWithComingTransition("HireStylist");
    }

    /// <summary>
    /// Plays the dress effect. It starts every child's ParticleSystem and restarts the Animator's
    /// "Particle" state.
    /// </summary>
    public void PlayParticle()
    {
        // Each child must carry a ParticleSystem. A child without one makes GetComponent return
        // null, and Play then throws.
        foreach (Transform child in this.fullParticle)
            child.GetComponent<ParticleSystem>().Play();
        // Rebind resets the Animator to its default state, so the Play call below starts
        // "Particle" from the beginning even during a rapid second change.
        this.fullParticle.GetComponent<Animator>().Rebind();
        this.fullParticle.GetComponent<Animator>().Play("Particle");
    }

    /// <summary>
    /// Plays the single ParticleSystem on the shared pants and skirt effect.
    /// </summary>
    private void PlayPantsSkirtParticle()
    {
        this.pantsAndSkirtParticle.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Plays the single ParticleSystem on the shoes effect.
    /// </summary>
    private void PlayShoesParticle()
    {
        this.shoesParticle.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Plays the single ParticleSystem on the shirt effect.
    /// </summary>
    private void PlayShirtParticle()
    {
        this.shirtParticle.GetComponent<ParticleSystem>().Play();
    }
}
