/*
 * Main menu controller whose button handlers play a click, then switch panels, toggle audio, clear
 * saves, quit or fade into the GamePlay scene. Update redraws the music and sound labels from
 * PlayerPrefs every frame, so toggles show without any extra call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuUIManager : MonoBehaviour
{
    public GameObject PanelTextMenu;
    public GameObject PanelEffectFadeInFadeOut;
    public GameObject PanelSetting;
    public Text TextMusicAudio;
    public Text TextSoundAudio;

    void Start() 
    {
        AdmobMIRETRA_Interstitial._get();
        Application.targetFrameRate = 60;
    }

    void Update() 
    {
        UpdateTextSettingAudio("MUSIC",TextMusicAudio);
        UpdateTextSettingAudio("SOUND",TextSoundAudio);
    }

    private void UpdateTextSettingAudio(string _audioName,Text _textAudio)
    {
        _textAudio.text = _audioName + " : " + PlayerPrefs.GetString(_audioName);
        // An unset key reads as an empty string, which is shown as ON.
        if(PlayerPrefs.GetString(_audioName) == string.Empty)
        {
            _textAudio.text = _audioName + " : ON";
        }
    }

    public void OnClickButtonCampaign()
    {
        AudioManager.Instance.PlayClickAudio();
        StartCoroutine(PlayEffectFadeOut());
    }

    public void OnClickButtonQuit()
    {
        AudioManager.Instance.PlayClickAudio();
        Application.Quit();
    }

    public void OnClickButtonSetting()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelSetting.SetActive(true);
        PanelTextMenu.SetActive(false);
    }

    public IEnumerator PlayEffectFadeOut()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);

        // Six steps from i = 0 to 5 raise alpha by 0.2 every 0.1 seconds, reaching full black
        // after 0.6 seconds; the scene loads 0.5 seconds later.
        for(float i = 0f;i <= 5f ; i++)
        {
            yield return new WaitForSeconds(0.1f);
            effectImage.color = new Color(0f,0f,0f,i/5f);
        }

        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene("GamePlay");
    }

    public void OnClickButtonSettingMusic()
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.SettingMusic();
    }

    public void OnClickButtonSettingSound()
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.SettingSound();
    }

    public void OnClickButtonClearData()
    {
        AudioManager.Instance.PlayClickAudio();
        // Erases every saved key, including level stars and unlocks, audio settings and the saved
        // shoot speed.
        PlayerPrefs.DeleteAll();
    }

    public void OnClickButtonBack()
    {
        AudioManager.Instance.PlayClickAudio();
        PanelSetting.SetActive(false);
        PanelTextMenu.SetActive(true);
        // Replays the menu animation each time the menu panel returns.
        PanelTextMenu.GetComponent<Animator>().Play("MenuAnim");
    }


}
