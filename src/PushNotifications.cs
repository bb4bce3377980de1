using UnityEngine;
using System.Collections.Generic;

public class PushNotifications : MonoBehaviour
{
    private List<string> list = new List<string>();

    public int Hours = 12;
    private int Minutes = 3;
    public bool test;

    // Use this for initialization
    void Start()
    {
        list.Clear();
        TextAsset t = Resources.Load("notification") as TextAsset;
        // One entry per line of the "notification" resource. A trailing newline adds an empty last
        // entry.
        list.AddRange(t.text.Split('\n'));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
