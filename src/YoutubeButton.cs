/*
 * Opens a fixed channel web address through Application.OpenURL.
 */
using UnityEngine;

//open youtube channel
public class YoutubeButton : MonoBehaviour
{
    public void Click_YoutubeButton()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1");
    }
}
