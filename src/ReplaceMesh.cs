/*
 * When the scene starts, gives the Ball_Gem_0 child of test1 a new material with that child's
 * current shader and the assigned texture.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ReplaceMesh : MonoBehaviour
{
	public GameObject test1;
	public Texture textture;
	// Use this for initialization
	void Start()
	{
		//测试单独替换某个材质球的材质,不实例化则为全局所有替换
		Material tempMaterial = new Material(test1.transform.Find("Ball_Gem_0").GetComponent<MeshRenderer>().material.shader);
		// A new material starts with the shader's defaults, so other settings of the old material
		// are not carried over.
		tempMaterial.mainTexture = textture;
		// This assignment changes only this renderer.
		test1.transform.Find("Ball_Gem_0").GetComponent<MeshRenderer>().material = tempMaterial;
		Debug.Log("测试单独替换某个材质球的材质,不实例化则为全局所有替换");
	}
}
