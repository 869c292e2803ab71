/*
 * Plays a scene's music from child AudioSources and sets the shared mixer volume; child 0 holds
 * the main track, and children 1 and 2, read only when there is more than one child, hold the
 * countdown and victory tracks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

   public class musicControl : MonoBehaviour {
   private AudioSource cuentaAtras, mainMusic, victory;
   public AudioMixerGroup mixer;
   public AudioClip victoriaLoop;
   public AudioClip musicNormal;
   public AudioClip musicCandy;
   
	void Start () {
        mainMusic = transform.GetChild(0).GetComponent<AudioSource>();
        if (transform.childCount>1)
        {
            cuentaAtras = transform.GetChild(1).GetComponent<AudioSource>();
            victory = transform.GetChild(2).GetComponent<AudioSource>();
        }
        // The stored MUSIC preference sets mute state at startup: 0 keeps sound on, any other
        // value mutes.
        mutar(PlayerPrefs.GetInt("MUSIC"));
    }
	
	void Update () {

	}
    public void repCuentaAtras()
    {
        cuentaAtras.Play();
    }
    public void repMainMusic()
    {
        mainMusic.Play();
    }
    public void repVictoria()
    {
        mainMusic.Stop();
        victory.Play();
        StartCoroutine(cambiarMusica());
    }

    IEnumerator cambiarMusica() {
        // After the 3.199-second victory intro, the same source switches to victoriaLoop and
        // repeats it.
        yield return new WaitForSeconds(3.199f);
        victory.clip = victoriaLoop;
        victory.Play();
        victory.loop = true;
    }

    public void mutar(int m)
    {
      if (m == 0){
            mixer.audioMixer.SetFloat("volume", 0);
      }
      else{ 
            mixer.audioMixer.SetFloat("volume", -80);
      }      
    }

    /// <summary>
    /// Only swaps the clip; repMainMusic must be called afterwards to hear it.
    /// </summary>
    public void setMusic(int c)
    {
        if (c == 2) // es la da de caramelo
            mainMusic.clip = musicCandy;
        else
            mainMusic.clip = musicNormal;

    }
}
