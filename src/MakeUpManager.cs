using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MakeUpManager : MonoBehaviour {

    public GameObject canvas;
    [SerializeField]
    private Transform dressesHolder;
    [SerializeField]
    private Transform shirtsHolder;

    public Texture2D brush;

    public Texture2D skinTex;

    public Texture2D lipsMask;
    public Texture2D lipsPattern;
    public MakeUpPallete lipstickPallete;
    public GameObject lipstickChoicePrefab;

    public GameObject lipGlossChoicePrefab;
    public Texture2D lipGlossTex;

    public Texture2D eyeShadowsMask;
    public MakeUpPallete eyeShadowsPallete;
    public GameObject eyeShadowChoicePrefab;
    public Texture2D eyeShadowPatternMask;
    public Texture2D eyeShadowPattern;

    public Texture2D blushesMask;
    public MakeUpPallete blushesPallete;
    public GameObject blushChoicePrefab;


    public Texture2D eyeLinersMask;
    public MakeUpPallete eyeLinersPallete;
    public GameObject eyeLinerChoicePrefab;


    public MakeUpPallete eyeLashesPallete;
    public GameObject eyeLashChoicePrefab;


    public MakeUpPallete facePaintPallete;
    public GameObject facePaintChoicePrefab;
    public Texture2D facePaintMask;

    public MakeUpPallete eyeBrowsPallete;
    public GameObject eyebrowChoicePrefab;

    public MakeUpPallete eyeColorPallete;
    public GameObject eyeColorChoice;
    public GameObject eyesObject;

    public GameObject makeUpRemover;

    public SkinnedMeshRenderer smr;

    public MeshCollider collider;

    private Mesh bakedMesh;

    public bool work;

    void Awake()
    {
       
        blushesPallete.LoadUnlocked();
        eyeBrowsPallete.LoadUnlocked();
        eyeColorPallete.LoadUnlocked();
        eyeLashesPallete.LoadUnlocked();
        eyeLinersPallete.LoadUnlocked();
        eyeShadowsPallete.LoadUnlocked();
        facePaintPallete.LoadUnlocked();
        lipstickPallete.LoadUnlocked();
    }


    // Use this for initialization
    void Start () {
        canvas = GameObject.Find("Canvas");
        bakedMesh = new Mesh();
        selectionScroll = canvas.transform.Find("MakeUpSalon/ScrollHolder/SelectionScrollView/Viewport/Content");
        categoryScroll = canvas.transform.Find("MakeUpSalon/ScrollHolder/CategoryScrollView/Viewport/Content");
        scrollHolder = canvas.transform.Find("MakeUpSalon/ScrollHolder");
        UpdateMesh();
        LoadDressUpChoices();
    }

    void LoadDressUpChoices() 
    {
        if(GlobalVariables.currentOutfit != null) 
        {
         switch(GlobalVariables.currentOutfit.type) 
         {
             case OutfitType.Dress:
                foreach(Transform dress in dressesHolder)
                {
                    dress.gameObject.SetActive(false);
                }
                dressesHolder.gameObject.SetActive(true);
                dressesHolder.GetChild(GlobalVariables.currentOutfit.dress.indexOfMesh).gameObject.SetActive(true);
                dressesHolder.GetChild(GlobalVariables.currentOutfit.dress.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.dress.material;
                shirtsHolder.gameObject.SetActive(false);
                break;
             case OutfitType.PantsAndShirt:
             case OutfitType.SkirtAndShirt:
                foreach(Transform shirt in shirtsHolder)
                {
                    shirt.gameObject.SetActive(false);
                }
                shirtsHolder.gameObject.SetActive(true);
                shirtsHolder.GetChild(GlobalVariables.currentOutfit.shirt.indexOfMesh).gameObject.SetActive(true);
                shirtsHolder.GetChild(GlobalVariables.currentOutfit.shirt.indexOfMesh).GetComponent<SkinnedMeshRenderer>().material = GlobalVariables.currentOutfit.shirt.material;
                dressesHolder.gameObject.SetActive(false);
                break;
         }
        }
    }

    void CloseEyes()
    {
        StartCoroutine(closeEyesC());   
    }

    public void OpenEyes()
    {
        StartCoroutine(openEyesC());
    }

    IEnumerator openEyesC()
    {
        Debug.Log("OPEN EYES!");
        float blendNum = 1;
        while(blendNum > 0)
        {
            blendNum -= .05f;

            yield return new WaitForEndOfFrame();
        }

        UpdateMesh();
    }

    IEnumerator closeEyesC()
    {
        float blendNum = 0;
        while (blendNum < 1)
        {
            blendNum += .05f;

            yield return new WaitForEndOfFrame();
        }

        UpdateMesh();
    }

    Transform categoryScroll;
    Transform selectionScroll;   
    Transform scrollHolder;

    public void OpenEyeShadowsCategory() 
    {
        CleanScroll();
        if(coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenEyeShadowsCategoryC());
    }

    IEnumerator OpenEyeShadowsCategoryC()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("EyeShadowCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);
        yield return null;
        GameObject newChoice = Instantiate(makeUpRemover);
        newChoice.transform.SetParent(selectionScroll);
        newChoice.transform.localScale = Vector3.one;
        newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
        newChoice.transform.Find("Icon").GetComponent<ItemDrag>().onEndDrag.AddListener(delegate
        {
            OpenEyes();
        });
        newChoice.GetComponent<Button>().onClick.AddListener(delegate
        {
            SetMakeUpRemover(eyeShadowsMask);
            CloseEyes();
        });

        for (int i = 0; i < eyeShadowsPallete.makeupChoices.Count; i++)
        {
            int index = i;
            newChoice = Instantiate(eyeShadowChoicePrefab);
            newChoice.name = i.ToString();
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
            Color col = eyeShadowsPallete.makeupChoices[i].color;
            col.a = 1;
            newChoice.transform.Find("Icon").GetComponent<Image>().color = col;

            newChoice.transform.Find("Brush/Color").GetComponent<Image>().color = col;


            if(eyeShadowsPallete.makeupChoices[i].Locked)
            {
                switch (eyeShadowsPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = eyeShadowsPallete.makeupChoices[i].price.ToString();
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {
                if (eyeShadowsPallete.makeupChoices[index].Locked)
                {
                    //DO NOT START BRUSH STROKE WHEN NOT UNLOCKED
                    selectionScroll.GetChild(index + 1).Find("Brush").GetComponent<ItemDrag>().isDraggable = false;

                    switch (eyeShadowsPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                eyeShadowsPallete.makeupChoices[index].Locked = false;
                                eyeShadowsPallete.SaveUnlocked();
                                selectionScroll.GetChild(index+1).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index+1).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;

                        case LockType.Coins:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+eyeShadowsPallete.makeupChoices[index].price+" 金币?", delegate
                            {
                                if(GameBalance.Instance.SpendCoins(eyeShadowsPallete.makeupChoices[index].price))
                                {
                                    selectionScroll.GetChild(index + 1).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index + 1).Find("LockedCoins").gameObject.SetActive(false);
                                    eyeShadowsPallete.makeupChoices[index].Locked = false;
                                    eyeShadowsPallete.SaveUnlocked();
                                }
                                else
                                {

							canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                        {   
#if UNITY_EDITOR
									GameBalance.Instance.AddCoins();
#else
									AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                        }, delegate
                                        {


                                        });
                                }


                            }, delegate
                            {

                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index + 1).Find("Brush").GetComponent<ItemDrag>().isDraggable = true;
                    SetEyeShadow(eyeShadowsPallete.makeupChoices[index].color, selectionScroll.GetChild(index + 1).Find("Brush/raySource"));
                }
            });
        }
    }

	bool beyeshadow;
    public void SetEyeShadow(Color c, Transform raySource)
    {
        StartCoroutine(SetEyeShadowC(c, raySource));
    }

    IEnumerator SetEyeShadowC(Color c, Transform raySource)
    {
        CloseEyes();
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        if(!beyeshadow)
        {
            beyeshadow = true;
            GlobalVariables.itemsUsed++;
        }

        canvas.transform.Find("MakeUpTutorial/EyeShadows").gameObject.SetActive(true);

        Texture2D newTex = new Texture2D(eyeShadowPattern.width, eyeShadowPattern.height, TextureFormat.ARGB32, false);

        yield return new WaitForSeconds(.2f);



        Color[] pixels = eyeShadowPattern.GetPixels(0);
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i].r = c.r;
            pixels[i].g = c.g;
            pixels[i].b = c.b;
        }
        newTex.SetPixels(pixels);

        yield return new WaitForEndOfFrame();
    }

    public void OpenLipsCategory() 
    {
        OpenEyes();
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenLipsCategoryC());

    }

    IEnumerator OpenLipsCategoryC()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        scrollHolder.GetComponent<Animator>().SetTrigger("show"); 
        categoryScroll.Find("LipstickCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);
        GameObject newChoice = Instantiate(makeUpRemover);
        newChoice.transform.SetParent(selectionScroll);
        newChoice.transform.localScale = Vector3.one;
        newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
        newChoice.GetComponent<Button>().onClick.AddListener(delegate
        {
            SetMakeUpRemover(lipsMask);
        });

        for (int i = 0; i < lipstickPallete.makeupChoices.Count; i++)
        {
            int index = i;
            newChoice = Instantiate(lipstickChoicePrefab);
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
            Color col = lipstickPallete.makeupChoices[i].color;
            col.a = 1;
            newChoice.transform.Find("LipstickBody/Color").GetComponent<Image>().color = col;

            if (lipstickPallete.makeupChoices[i].Locked)
            {
                switch (lipstickPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = lipstickPallete.makeupChoices[i].price.ToString();
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                if (lipstickPallete.makeupChoices[index].Locked)
                {
                    selectionScroll.GetChild(index + 1).Find("LipstickBody").GetComponent<ItemDrag>().isDraggable = false;

                    switch (lipstickPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                lipstickPallete.makeupChoices[index].Locked = false;
                                lipstickPallete.SaveUnlocked();
                                selectionScroll.GetChild(index+1).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index+1).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;

                        case LockType.Coins:

#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+lipstickPallete.makeupChoices[index].price+" 金币?", delegate
                            {
                                if(GameBalance.Instance.SpendCoins(lipstickPallete.makeupChoices[index].price))
                                {
                                    selectionScroll.GetChild(index + 1).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index + 1).Find("LockedCoins").gameObject.SetActive(false);
                                    lipstickPallete.makeupChoices[index].Locked = false;
                                    lipstickPallete.SaveUnlocked();
                                }
                                else
                                {

							canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                        {
#if UNITY_EDITOR
									GameBalance.Instance.AddCoins();
#else
									AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                        }, delegate
                                        {


                                        });
                                }


                            }, delegate
                            {

                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index + 1).Find("LipstickBody").GetComponent<ItemDrag>().isDraggable = true;
                    Debug.Log(index);
                    SetLipstick(lipstickPallete.makeupChoices[index].color, selectionScroll.GetChild(index + 1).Find("LipstickBody/raySource"));

                }

            

            });
        }
    }
	bool blipstick =false;
	bool beyecolor;
    public void SetLipstick(Color c,Transform raySource)
    {
        StartCoroutine(SetLipstickC(c, raySource));
    }
    IEnumerator SetLipstickC(Color c,Transform raySource)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
	if(!blipstick)
	{
		blipstick = true;
		GlobalVariables.itemsUsed++;
	}
        canvas.transform.Find("MakeUpTutorial/Lips").gameObject.SetActive (true);

        yield return new WaitForSeconds(.2f);

        //Create Lips texture

        Texture2D lipsTexture = new Texture2D(lipsPattern.width, lipsPattern.height, TextureFormat.ARGB32, false);
        Color[] pixels = lipsPattern.GetPixels(0);
        for(int i = 0; i < pixels.Length; i++)
        {
            float pixleHue = (float)((pixels[i].r * .2126f) + (pixels[i].g * .7152f) + (pixels[i].b * .0722))*1.35f;

            Color newC;
            if (pixleHue < 1)
            {
                newC = Color.Lerp(new Color(0, 0, 0, 0), c, pixleHue);
            }
            else
            {
                newC = Color.Lerp(c, new Color(1, 1, 1, 1), pixleHue - 1);
            }
            newC.a = pixels[i].a;
            pixels[i] = newC;


        }
        lipsTexture.SetPixels(pixels);
        lipsTexture.Apply();

        yield return new WaitForEndOfFrame();
    }

    public void OpenBlushesCategory() 
    {
        OpenEyes();
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenBlushesCategoryC());

    }

    IEnumerator OpenBlushesCategoryC()
    {
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("BlushesCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);

        for (int i = 0; i < blushesPallete.makeupChoices.Count; i++)
        {
            int index = i;
            GameObject newChoice = Instantiate(blushChoicePrefab);
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
            Color col = blushesPallete.makeupChoices[i].color;
            col.a = 1;
            newChoice.transform.Find("Brush/Color").GetComponent<Image>().color = col;
            newChoice.transform.Find("Icon").GetComponent<Image>().color = col;

            if (blushesPallete.makeupChoices[i].Locked)
            {
                switch (blushesPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                if (blushesPallete.makeupChoices[index].Locked)
                {
                    //DO NOT START BRUSH STROKE WHEN NOT UNLOCKED
                    selectionScroll.GetChild(index).Find("Brush").GetComponent<ItemDrag>().isDraggable = false;

                    switch (blushesPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                blushesPallete.makeupChoices[index].Locked = false;
                                blushesPallete.SaveUnlocked();
                                selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index).Find("Brush").GetComponent<ItemDrag>().isDraggable = true;
                    SetBlush(blushesPallete.makeupChoices[index].color, selectionScroll.GetChild(index).Find("Brush/raySource"));

                }
            });

        }
    }

    public void SetBlush(Color c,Transform raySource)
    {
	}

    public void OpenEyeLinersCategory()
    {
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenEyeLinersCategoryC());
    }

    IEnumerator OpenEyeLinersCategoryC()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("EyeLinerCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);
        GameObject newChoice = Instantiate(makeUpRemover);
        newChoice.transform.SetParent(selectionScroll);
        newChoice.transform.localScale = Vector3.one;
        newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
        newChoice.transform.Find("Icon").GetComponent<ItemDrag>().onEndDrag.AddListener(delegate
        {
            OpenEyes();
        });
        newChoice.GetComponent<Button>().onClick.AddListener(delegate
        {
            SetMakeUpRemover(eyeLinersMask);
            CloseEyes();
        });

        for (int i = 0; i < eyeLinersPallete.makeupChoices.Count; i++)
        {
            int index = i;
            newChoice = Instantiate(eyeLinerChoicePrefab);
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
            Color col = eyeLinersPallete.makeupChoices[i].color;
            col.a = 1;
            newChoice.transform.Find("Brush/Color").GetComponent<Image>().color = col;
            newChoice.transform.Find("Icon").GetComponent<Image>().color = col;

            if (eyeLinersPallete.makeupChoices[i].Locked)
            {
                switch (eyeLinersPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = eyeLinersPallete.makeupChoices[i].price.ToString();
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                if (eyeLinersPallete.makeupChoices[index].Locked)
                {
                    //DO NOT START BRUSH STROKE WHEN NOT UNLOCKED
                    selectionScroll.GetChild(index + 1).Find("Brush").GetComponent<ItemDrag>().isDraggable = false;

                    switch (eyeLinersPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                eyeLinersPallete.makeupChoices[index].Locked = false;
                                eyeLinersPallete.SaveUnlocked();
                                selectionScroll.GetChild(index+1).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index+1).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;

                        case LockType.Coins:

#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+eyeLinersPallete.makeupChoices[index].price+" 金币?", delegate
                            {
                                if(GameBalance.Instance.SpendCoins(eyeLinersPallete.makeupChoices[index].price))
                                {
                                    selectionScroll.GetChild(index + 1).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index + 1).Find("LockedCoins").gameObject.SetActive(false);
                                    eyeLinersPallete.makeupChoices[index].Locked = false;
                                    eyeLinersPallete.SaveUnlocked();
                                }
                                else
                                {

							canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                        {
#if UNITY_EDITOR
									GameBalance.Instance.AddCoins();
#else
									AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                        }, delegate
                                        {


                                        });
                                }


                            }, delegate
                            {

                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index + 1).Find("Brush").GetComponent<ItemDrag>().isDraggable = true;
                    SetEyeLiner(eyeLinersPallete.makeupChoices[index].color, selectionScroll.GetChild(index + 1).Find("Brush/raySource"));
                }
            });

        }
    }

    public void SetMakeUpRemover(Texture2D mask)
    {
        StartCoroutine(SetMakeUpRemoverC(mask));

    }
    private IEnumerator  SetMakeUpRemoverC(Texture2D mask)
    {
        yield return new WaitForSeconds(.3f);
    }


	bool bliner;
    public void SetEyeLiner(Color c,Transform raySource)
    {
        StartCoroutine(SetEyeLinerC(c, raySource));
    }

    private IEnumerator SetEyeLinerC(Color c,Transform raySource)
    {
        CloseEyes();
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
	if(!bliner)
	{
		GlobalVariables.itemsUsed++;
		bliner = true;
	}
        canvas.transform.Find("MakeUpTutorial/EyeLiners").gameObject.SetActive(true);

        yield return new WaitForSeconds(.2f);
        yield return new WaitForEndOfFrame();
    }

    public void OpenEyebrowsCategory()
    {
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenEyebrowsCategoryC());
    }

    IEnumerator OpenEyebrowsCategoryC()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("EyeBrowscategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);

        for (int i = 0; i < eyeBrowsPallete.makeupChoices.Count; i++)
        {
            int index = i;
            GameObject newChoice = Instantiate(eyebrowChoicePrefab);
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);


            newChoice.transform.Find("Icon").GetComponent<Image>().sprite = eyeBrowsPallete.makeupChoices[i].icon;

            if (eyeBrowsPallete.makeupChoices[i].Locked)
            {
                switch (eyeBrowsPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = eyeBrowsPallete.makeupChoices[i].price.ToString();
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                if (eyeBrowsPallete.makeupChoices[index].Locked)
                {
                    //DO NOT START BRUSH STROKE WHEN NOT UNLOCKED
                    selectionScroll.GetChild(index).Find("Icon").GetComponent<ItemDrag>().isDraggable = false;

                    switch (eyeBrowsPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                eyeBrowsPallete.makeupChoices[index].Locked = false;
                                eyeBrowsPallete.SaveUnlocked();
                                selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;

                        case LockType.Coins:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+eyeBrowsPallete.makeupChoices[index].price+" 金币?", delegate
                            {
                                if(GameBalance.Instance.SpendCoins(eyeBrowsPallete.makeupChoices[index].price))
                                {
                                    selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);
                                    eyeBrowsPallete.makeupChoices[index].Locked = false;
                                    eyeBrowsPallete.SaveUnlocked();
                                }
                                else
                                {

						canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                        {
#if UNITY_EDITOR
							GameBalance.Instance.AddCoins();
#else
							AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                        }, delegate
                                        {


                                        });
                                }


                            }, delegate
                            {

                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index).Find("Icon").GetComponent<ItemDrag>().isDraggable = true;
                    SetEyeBrow((Texture2D)eyeBrowsPallete.makeupChoices[index].texture, selectionScroll.GetChild(index).Find("Icon/raySource"));

                }
            });

        }
    }

	bool beyebrow;
    public void SetEyeBrow(Texture2D tex,Transform raySource)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
	if(!beyebrow)
	{
		GlobalVariables.itemsUsed++;
		beyebrow = true;
	}
        canvas.transform.Find("MakeUpTutorial/EyeBrows").gameObject.SetActive(true);
	}

    public void OpenEyeLashesCategory()
    {

        OpenEyes();
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenEyeLashesCategoryC());
    }

    IEnumerator OpenEyeLashesCategoryC()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("EyeLashesCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);

        for (int i = 0; i < eyeLashesPallete.makeupChoices.Count; i++)
        {
            int index = i;
            GameObject newChoice = Instantiate(eyeLashChoicePrefab);
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);


            newChoice.transform.Find("Icon").GetComponent<Image>().sprite = eyeLashesPallete.makeupChoices[i].icon;

            if (eyeLashesPallete.makeupChoices[i].Locked)
            {
                switch (eyeLashesPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = eyeLashesPallete.makeupChoices[i].price.ToString();
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                if (eyeLashesPallete.makeupChoices[index].Locked)
                {
                    //DO NOT START BRUSH STROKE WHEN NOT UNLOCKED
                    selectionScroll.GetChild(index).Find("Icon").GetComponent<ItemDrag>().isDraggable = false;

                    switch (eyeLashesPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                eyeLashesPallete.makeupChoices[index].Locked = false;
                                eyeLashesPallete.SaveUnlocked();
                                selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;

                        case LockType.Coins:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+eyeLashesPallete.makeupChoices[index].price+" 金币?", delegate 
                            {
                                if(GameBalance.Instance.SpendCoins(eyeLashesPallete.makeupChoices[index].price))
                                {
                                    selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);
                                    eyeLashesPallete.makeupChoices[index].Locked = false;
                                    eyeLashesPallete.SaveUnlocked();
                                }
                                else
                                {

							canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                        {
#if UNITY_EDITOR
									GameBalance.Instance.AddCoins();
#else
									AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                        }, delegate
                                        {


                                        });
                                }


                            }, delegate
                            {

                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index).Find("Icon").GetComponent<ItemDrag>().isDraggable = true;
                    SetEyeLash(index, eyeLashesPallete.makeupChoices[index].texture);

                }
            });

        }
    }
	bool blash;
	void SetEyeLash(int index, Texture  tex)
	{
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
	if(!blash)
	{
		GlobalVariables.itemsUsed++;
		blash = true;
	}
        canvas.transform.Find("MakeUpTutorial/EyeLashes").gameObject.SetActive(true);
        selectionScroll.GetChild(index).Find("Icon").GetComponent<ItemDrag>().onTriggerEnter.RemoveAllListeners();
        selectionScroll.GetChild(index).Find("Icon").GetComponent<ItemDrag>().onTriggerEnter.AddListener(delegate
        {
        });
	}

    public void OpenLipGlossCategory()
    {
  
        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenLipGlossCategoryC());
    }

    IEnumerator OpenLipGlossCategoryC()
    {

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("LipGlossCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);
        GameObject newChoice = Instantiate(makeUpRemover);
        newChoice.transform.SetParent(selectionScroll);
        newChoice.transform.localScale = Vector3.one;
        newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
        newChoice.GetComponent<Button>().onClick.AddListener(delegate
        {
        });

        newChoice = Instantiate(lipGlossChoicePrefab);
        newChoice.transform.SetParent(selectionScroll, false);
        newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);

        newChoice.GetComponent<Button>().onClick.AddListener(delegate
        {
            SetLipGloss(  selectionScroll.GetChild(1).Find("Icon/raySource"));

        });
    }

    private void SetLipGloss(Transform raySource)
    {
        StartCoroutine(SetLipGlossC(raySource));
    }

	bool bgloss;
    private IEnumerator SetLipGlossC(Transform raySource)
    {
        yield return new WaitForSeconds(.2f);
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
	if(!bgloss)
	{
		bgloss = true;
		GlobalVariables.itemsUsed++;
	}
        yield return new WaitForEndOfFrame();
		canvas.transform.Find("MakeUpTutorial/Lips").gameObject.SetActive (true);

	}

    public void OpenEyeColorCategory()
    {
        OpenEyes();
        if (coro != null) {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenEyeColorCategoryC ());
    }
		
	IEnumerator OpenEyeColorCategoryC()
	{
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
		CleanScroll ();
		DeselectCategories ();
		DeselectChoices ();
		categoryScroll.Find ("EyeColorCategory/Selected").gameObject.SetActive (true);
		yield return new WaitForSeconds(.4f);

            for (int i = 0; i < eyeColorPallete.makeupChoices.Count; i++)
            {
                int index = i;
                GameObject newChoice = Instantiate(eyeColorChoice);
                newChoice.transform.SetParent(selectionScroll);
                newChoice.transform.localScale = Vector3.one;
                newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);


                newChoice.transform.Find("Icon").GetComponent<Image>().sprite = eyeColorPallete.makeupChoices[i].icon;

                if (eyeColorPallete.makeupChoices[i].Locked)
                {
                    switch (eyeColorPallete.makeupChoices[i].lockType)
                    {
                        case LockType.Ad:
                            newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                            newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                            break;

                        case LockType.Coins:
                            newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                            newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                            newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = eyeColorPallete.makeupChoices[i].price.ToString();
                            break;

                    }

                }
                else
                {
                    newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                    newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
                }

                newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                    if (eyeColorPallete.makeupChoices[index].Locked)
                    {
                        switch (eyeColorPallete.makeupChoices[index].lockType)
                        {
                            case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                                AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                                {
                                    eyeColorPallete.makeupChoices[index].Locked = false;
                                    eyeColorPallete.SaveUnlocked();
                                    selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);


                                },delegate {
                            
                                });
                                break;

                            case LockType.Coins:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                                AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+eyeColorPallete.makeupChoices[index].price+" 金币?", delegate
                                {
                                    if(GameBalance.Instance.SpendCoins(eyeColorPallete.makeupChoices[index].price))
                                    {
                                        selectionScroll.GetChild(index).Find("LockedVideo").gameObject.SetActive(false);
                                        selectionScroll.GetChild(index).Find("LockedCoins").gameObject.SetActive(false);
                                        eyeColorPallete.makeupChoices[index].Locked = false;
                                        eyeColorPallete.SaveUnlocked();
                                    }
                                    else
                                    {

							canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                            {
#if UNITY_EDITOR
								GameBalance.Instance.AddCoins();
#else
								AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                            }, delegate
                                            {


                                            });
                                    }


                                }, delegate
                                {

                                });
                                break;
                        }
                    }
                    else
                    {
                        ChooseEyeColor((Texture2D)eyeColorPallete.makeupChoices[index].texture);
                        DeselectChoices();
                        selectionScroll.GetChild(index).Find("Selected").gameObject.SetActive(true);


                    }
                });

            }
    }

    void ChooseEyeColor(Texture2D tex)
    {
        eyesObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = tex;

    }

    public void OpenFacePaintCategory()
    {
        OpenEyes();

        if (coro != null)
        {
            StopCoroutine(coro);
        }
        coro = StartCoroutine(OpenFacePaintCategoryC());
    }

    IEnumerator OpenFacePaintCategoryC()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
        scrollHolder.GetComponent<Animator>().SetTrigger("show");
        CleanScroll();
        DeselectCategories();
        DeselectChoices();
        categoryScroll.Find("FacePaintCategory/Selected").gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);
        GameObject newChoice = Instantiate(makeUpRemover);
        newChoice.transform.SetParent(selectionScroll);
        newChoice.transform.localScale = Vector3.one;
        newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);
        newChoice.GetComponent<Button>().onClick.AddListener(delegate
        {
            SetMakeUpRemover(facePaintMask);
        });

        for (int i = 0; i < facePaintPallete.makeupChoices.Count; i++)
        {
            int index = i;
            newChoice = Instantiate(facePaintChoicePrefab);
            newChoice.transform.SetParent(selectionScroll);
            newChoice.transform.localScale = Vector3.one;
            newChoice.transform.localPosition = new Vector3(newChoice.transform.localPosition.x, newChoice.transform.localPosition.y, 0);


            newChoice.transform.Find("Icon").GetComponent<Image>().sprite = facePaintPallete.makeupChoices[i].icon;

            if (facePaintPallete.makeupChoices[i].Locked)
            {
                switch (facePaintPallete.makeupChoices[i].lockType)
                {
                    case LockType.Ad:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);

                        break;

                    case LockType.Coins:
                        newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                        newChoice.transform.Find("LockedCoins").gameObject.SetActive(true);
                        newChoice.transform.Find("LockedCoins/Text").GetComponent<Text>().text = facePaintPallete.makeupChoices[i].price.ToString();
                        break;

                }

            }
            else
            {
                newChoice.transform.Find("LockedVideo").gameObject.SetActive(false);
                newChoice.transform.Find("LockedCoins").gameObject.SetActive(false);
            }

            newChoice.GetComponent<Button>().onClick.AddListener(delegate {

                if (facePaintPallete.makeupChoices[index].Locked)
                {
                    //DO NOT START BRUSH STROKE WHEN NOT UNLOCKED
                    selectionScroll.GetChild(index + 1).Find("Brush").GetComponent<ItemDrag>().isDraggable = false;

                    switch (facePaintPallete.makeupChoices[index].lockType)
                    {
                        case LockType.Ad:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁服装", "是否观看广告解锁服装?",delegate
                            {
                                facePaintPallete.makeupChoices[index].Locked = false;
                                facePaintPallete.SaveUnlocked();
                                selectionScroll.GetChild(index + 1).Find("LockedVideo").gameObject.SetActive(false);
                                selectionScroll.GetChild(index + 1).Find("LockedCoins").gameObject.SetActive(false);


                            },delegate {
                            
                            });
                            break;

                        case LockType.Coins:
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
                            AndroidTool.single.Ad2Func(); 
#endif
						canvas.GetComponent<MenuManager>().ShowPopUpDialog("未解锁", "是否解锁服装花费"+facePaintPallete.makeupChoices[index].price+" 金币?", delegate
                            {
                                if(GameBalance.Instance.SpendCoins(facePaintPallete.makeupChoices[index].price))
                                {
                                    selectionScroll.GetChild(index + 1).Find("LockedVideo").gameObject.SetActive(false);
                                    selectionScroll.GetChild(index + 1).Find("LockedCoins").gameObject.SetActive(false);
                                    facePaintPallete.makeupChoices[index].Locked = false;
                                    facePaintPallete.SaveUnlocked();
                                }
                                else
                                {

						canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?", delegate
                                        {
#if UNITY_EDITOR
							GameBalance.Instance.AddCoins();
#else
							AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,GameBalance.Instance.AddCoins);
#endif
                                        }, delegate
                                        {


                                        });
                                }


                            }, delegate
                            {

                            });
                            break;
                    }

                }
                else
                {
                    selectionScroll.GetChild(index + 1).Find("Brush").GetComponent<ItemDrag>().isDraggable = true;
                    SetFacePaint((Texture2D)facePaintPallete.makeupChoices[index].texture, selectionScroll.GetChild(index + 1).Find("Brush").Find("raySource"));
                  
                }
            });
        }

    }

    private Texture2D combineTex(Texture2D fitToTexture, Texture2D texToFit, Texture2D maskTex)
    {
        Texture2D newFitToTexture = new Texture2D(fitToTexture.width, fitToTexture.height, TextureFormat.ARGB32, false);
        Graphics.CopyTexture(fitToTexture, newFitToTexture);
        Color[] maskTexPixels = maskTex.GetPixels(0);
        Color[] texToFitPixels = texToFit.GetPixels(0);
        Color[] fitPixels = newFitToTexture.GetPixels(0);
        int startIndex = -1;
        for (int i = 0; i < maskTexPixels.Length ; i++)
        {
            if(maskTexPixels[i].a == 0)
            {
                startIndex = i;
                break;
            }
        }
        int texToFitPixelIndex = 0;

        for (int i = 0; i < texToFit.height; i++)
        {
            // Foreach col
            for (int j = 0; j < texToFit.width; j++)
            {
                Color color1 = fitPixels[startIndex + (i * newFitToTexture.width) + j];
                Color color2 = texToFitPixels[texToFitPixelIndex];
                var sa = texToFitPixels[texToFitPixelIndex].a;
                Color resultingColor = new Color(color1.r * (1 - sa) + color2.r * sa, color1.g * (1 - sa) + color2.g * sa, color1.b * (1 - sa) + color2.b * sa);
                fitPixels[startIndex + (i * newFitToTexture.width) + j] = resultingColor;
                texToFitPixelIndex++;
            }
        }
        newFitToTexture.SetPixels(fitPixels);
        newFitToTexture.Apply();
        return newFitToTexture;

    }

    public void SetFacePaint(Texture2D maskTex,Transform raySource)
    {
        StartCoroutine(SetFacePaintC( maskTex, raySource));
    }

	bool bfpaint;
    IEnumerator SetFacePaintC(Texture2D maskTex, Transform raySource)
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_MakeUpButtonClick();
        }
	if(!bfpaint)
	{
		bfpaint = true;
		GlobalVariables.itemsUsed++;
	}
        yield return new WaitForSeconds(.2f);

        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();
    }


    void CleanScroll() 
    {
        for(int i = selectionScroll.childCount-1; i >= 0; i--)
        {
            Destroy(selectionScroll.GetChild(i).gameObject);
        }
    }

    void DeselectCategories() 
    {
        for(int i = 0; i < categoryScroll.childCount; i++)
        {
            categoryScroll.GetChild(i).Find("Selected").gameObject.SetActive(false);

        }
    }

    void DeselectChoices() 
    {
        for(int i = 0; i < selectionScroll.childCount; i++)
        {
            selectionScroll.GetChild(i).GetChild(1).gameObject.SetActive(false);

        }
    }



    public void SetPaintLips()
    {
    }

    Coroutine coro;


    public void NextClicked() 
    {
        GlobalVariables.eyesTexture = (Texture2D)eyesObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture;

    }

    public void UpdateMesh() 
    {
        collider.sharedMesh = null;
        smr.BakeMesh(bakedMesh);
        collider.sharedMesh = bakedMesh;
    }



}
