using UnityEngine;

public class bussounds : MonoBehaviour {
	public static bussounds main;
	AudioSource source;

	void Awake(){
		main = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	//play a clip once
	public void PlaySound(string name){
		source.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
	}

	//play a clip as looping music
	public void PlayMusic(string name){
		source.clip = Resources.Load<AudioClip>("Sounds/" + name);
		source.loop = true;
		source.Play();
	}
}
