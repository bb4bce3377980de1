using UnityEngine;

public class LabelUpUi : MLabel {
        public string sortingLayerName;
        public int order = 3;
        public int layer = 3;
        // Use this for initialization
        void Start () {
            // The name is set after the id, so sortingLayerName decides the final layer.
            GetComponent<MeshRenderer>().sortingOrder = order;
            GetComponent<MeshRenderer>().sortingLayerID = layer;
            GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
        }
	
	    // Update is called once per frame
	    void Update () {
	
	    }
}
