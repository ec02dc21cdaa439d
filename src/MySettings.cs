/*
 * Binds three sliders to music volume, sound volume and graphics quality. Start loads the current
 * values, with the volumes taken from SoundManager and quality from PlayerPrefs, and applies the
 * quality at once. The slider callbacks then write each change back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySettings : MonoBehaviour {
    public Slider musicSlider;
    public Slider soundSlider;
    public Slider qualitySlider;

	void Start()
    {
        musicSlider.value = SoundManager.Instance.MusicVolume;
        soundSlider.value = SoundManager.Instance.SoundVolume;
        // Quality defaults to 1 when it has never been saved, and SetQuality maps that to the
        // highest level, 5.
        qualitySlider.value = PlayerPrefs.GetFloat(GameConstants.qualityValue, 1);
        SetQuality(qualitySlider.value);
    }

	public void CrossButtonClicked()
    {
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		gameObject.SetActive(false);
    }

    public void RateUsClicked()
    {
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        // The RateUs panel sets this same rateUs key.
        PlayerPrefs.SetInt(GameConstants.rateUs, 1);
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void MusicSliderValueChanged()
    {
        SoundManager.Instance.MusicVolume = musicSlider.value;
    }

    public void SoundSliderValueChanged()
    {
        SoundManager.Instance.SoundVolume = soundSlider.value;
    }

    public void QualitySliderValueChanged()
    {
        PlayerPrefs.SetFloat(GameConstants.qualityValue, qualitySlider.value);
        SetQuality(qualitySlider.value);
    }

    /// <summary>
    /// Maps a slider value from 0 to 1 onto six quality levels in steps of about one sixth; for
    /// example, 0.5 falls under 0.501 and selects level 2, and anything above 0.835 selects level
    /// 5.
    /// </summary>
    void SetQuality(float val)
    {
        if(val <= 0.167f)
        {
            QualitySettings.SetQualityLevel(0);
            return;
        }
        if(val <= 0.334f)
        {
            QualitySettings.SetQualityLevel(1);
            return;
        }
        if (val <= 0.501f)
        {
            QualitySettings.SetQualityLevel(2);
            return;
        }
        if (val <= 0.668f)
        {
            QualitySettings.SetQualityLevel(3);
            return;
        }
        if (val <= 0.835f)
        {
            QualitySettings.SetQualityLevel(4);
            return;
        }
            QualitySettings.SetQualityLevel(5);
    }
}
