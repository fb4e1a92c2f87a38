/*
 * On Start, finds the scene object named PluginVersionText and sets its UI Text to the string
 * IronSource.pluginVersion returns.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class GetPluginVersionScript : MonoBehaviour
{
    private GameObject Text;

   private void Start()
    {
        Text = GameObject.Find("PluginVersionText");


        Text.GetComponent<Text>().text = IronSource.pluginVersion();
    }
    void Update()
    {
        
    }
}
