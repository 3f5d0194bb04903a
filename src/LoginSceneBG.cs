/*
 * Picks one of two login background textures at random on Awake and puts it on this object's mesh
 * material.
 */
using UnityEngine;

public class LoginSceneBG : MonoBehaviour 
{
    private Texture textBg;	
    private string[] strTextureName = { "LoginBG01", "LoginBG02" };

	void Awake()
    {
        int index = UnityEngine.Random.Range(0, strTextureName.Length);
        string str = strTextureName[index];
        textBg = Resource.LoadUI(str, typeof(Texture)) as Texture;
        GetComponent<MeshRenderer>().material.mainTexture = textBg;
	}
}
