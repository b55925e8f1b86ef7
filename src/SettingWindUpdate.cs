/*
 * Keeps the settings window's buttons and sliders in step with GameSettings. Awake caches the
 * Image and Slider components and Start draws them once. Every Change method writes the chosen
 * value into GameSettings and then redraws through Update, which also runs every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingWindUpdate : MonoBehaviour
{

    public GameObject window;

    private Image hBtnImg, lBtnImg, jBtnImg, jBtnLImg, tBtnImg;
    public GameObject hBtn, lBtn, jBtn, jBtnL, tBtn;

    public GameObject mBtn, sBtn;

    public Sprite gA, gD;

    public Sprite jBtnA, jBtnD, tBtnA, tBtnD;

    private Slider mSlider, sSlider;

    void Start()
    {
        Update();
    }

    void Awake()
    {
        hBtnImg = hBtn.GetComponent<Image>();
        lBtnImg = lBtn.GetComponent<Image>();

        jBtnImg = jBtn.GetComponent<Image>();
        jBtnLImg = jBtnL.GetComponent<Image>();
        tBtnImg = tBtn.GetComponent<Image>();

        mSlider = mBtn.GetComponent<Slider>();
        sSlider = sBtn.GetComponent<Slider>();
    }

    public void Update()
    {
        // Graphics 0 highlights hBtn; any other value highlights lBtn.
        if (GameSettings.Graphics == 0)
        {
            hBtnImg.sprite = gA;
            lBtnImg.sprite = gD;
        }
        else
        {
            hBtnImg.sprite = gD;
            lBtnImg.sprite = gA;
        }
        // Control 0, 1 and any other value each highlight exactly one of jBtn, tBtn and jBtnL.
        if (GameSettings.Control == 0)
        {
            jBtnImg.sprite = jBtnA;
            jBtnLImg.sprite = jBtnD;
            tBtnImg.sprite = tBtnD;
        }
        else if (GameSettings.Control == 1)
        {
            jBtnImg.sprite = jBtnD;
            jBtnLImg.sprite = jBtnD;
            tBtnImg.sprite = tBtnA;
        }
        else
        {
            jBtnImg.sprite = jBtnD;
            jBtnLImg.sprite = jBtnA;
            tBtnImg.sprite = tBtnD;
        }

        // The sliders are reset from GameSettings every frame, so a value lasts only if it was
        // stored through ChangeMusic or ChangeSound.
        mSlider.value = GameSettings.Music;
        sSlider.value = GameSettings.Sound;
    }

    public void ChangeControl(int v)
    {
        GameSettings.Control = v;
        Update();
    }
    public void ChangeGraphics(int v)
    {
        GameSettings.Graphics = v;
        Update();
    }

    public void ChangeMusic(float v)
    {
        GameSettings.Music = v;
        Update();
    }

    public void ChangeSound(float v)
    {
        GameSettings.Sound = v;
        Update();
    }

    public void WindowClose()
    {
        gameObject.SetActive(false);
    }
}
