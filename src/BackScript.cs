/*
 * Sizes the sprite on this object against the world view area from MApplication, either covering
 * it or fitting inside it. It then centres the sprite in that area, applies alpha, and multiplies
 * the scale of each listed object by the sprite's resulting scale.
 */
using UnityEngine;

public class BackScript : MonoBehaviour {

	bool flag;
	public GameObject[] scaleObjects;
	MSprite currentMSprite;
	public bool flagPodlojka = false;
	public float alpha = 1;
	// Use this for initialization
	void Start () {
		currentMSprite = GetComponent(typeof(MSprite)) as MSprite;
		currentMSprite.scaleY = currentMSprite.scaleX = 1;
		if (flagPodlojka == false) { 
			// Max makes the sprite cover the whole area; for example, an area of 12.8 by 7.2 and a
			// 10 by 10 sprite give max(1.28, 0.72) = 1.28.
			currentMSprite.scaleY = currentMSprite.scaleX = Mathf.Max(MApplication.instance.worldViewArea.width / currentMSprite.width, MApplication.instance.worldViewArea.height / currentMSprite.height);
		} else {
			// Min fits the sprite inside the area, and the extra 0.5 on the height leaves a
			// margin.
			currentMSprite.scaleY = currentMSprite.scaleX = Mathf.Min(MApplication.instance.worldViewArea.width / currentMSprite.width, MApplication.instance.worldViewArea.height / (currentMSprite.height + 0.5f));
		}
		currentMSprite.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width  * 0.5f;
		currentMSprite.y = MApplication.instance.worldViewArea.y + MApplication.instance.worldViewArea.height * 0.5f;
		GetComponent<MSprite>().alpha = alpha;
		if (   scaleObjects != null && scaleObjects.Length > 0   ){
			foreach (GameObject obj in  scaleObjects   ) {
				// The x component of the sprite's transform scale is used as one uniform factor.
				obj.transform.localScale = obj.transform.localScale*currentMSprite.transform.localScale.x;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
