using UnityEngine;

//sits on a bus model and puts hats on it
public class Hatter : MonoBehaviour {
	GameObject hat;

	public void WearHat(int n){
		if(hat != null){
			Destroy(hat);
		}
		hat = Instantiate(Resources.Load<GameObject>("Hats/" + n));
		hat.transform.parent = transform;
		hat.transform.localPosition = Vector3.zero;
	}
}
