/*
 * Two public methods, each opening one fixed web address through Application.OpenURL.
 */
using UnityEngine;

public class SocialLinks : MonoBehaviour
{

    public void Web()
    {
        Application.OpenURL("http://solrelin.eu/");
    }

    public void Fb()
    {
        Application.OpenURL("https://www.facebook.com/solrelin/");
    }

}
