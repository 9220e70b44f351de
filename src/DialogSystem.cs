/*
 * Types a list of sentences letter by letter into a text field, shows a continue button once the
 * current sentence is complete, and loads scene 6 after the last sentence or on skip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DialogSystem : MonoBehaviour
{
    public TextMeshProUGUI textDisplay;
    public string[] sentences;
    private int index;
    public float typingSpeed;
    public GameObject continueButton;
    public AudioSource[] sounds;
    public AudioSource clickPop;
    public AudioSource typingSound;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces the inspector values, so this object needs at least two AudioSources: the first
        // clicks, the second plays after each letter.
        sounds = GetComponents<AudioSource>();
        clickPop = sounds[0];
        typingSound = sounds[1];
        StartCoroutine(Type());
    }

    // Update is called once per frame
    void Update()
    {
        // The button appears only once the coroutine has appended every letter; sentences needs at
        // least one entry for this index.
        if(textDisplay.text == sentences[index])
        {
            continueButton.SetActive(true);
        }
    }

    IEnumerator Type()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            textDisplay.text += letter;
            yield return new WaitForSeconds(typingSpeed);
            typingSound.Play();
        }
    }

    public void Skip()
    {
        SceneManager.LoadScene(6);
    }

    public void SentenceIterate()
    {
        clickPop.Play();
        continueButton.SetActive(false);
        if(index < sentences.Length - 1)
        {
            index ++;
            textDisplay.text = "";
            StartCoroutine(Type());
        }
        else
        {
            textDisplay.text = "";
            continueButton.SetActive(false);
            SceneManager.LoadScene(6);
        }
    }
}
