/*
 * Holds two panel references and four float settings; its Update and Main methods are empty.
 */
using UnityEngine;

[System.Serializable]
public class ShiftPanel : MonoBehaviour
{
	public RectTransform mainPanel;
	public RectTransform levelPanel;
	
	public float mainRight;
	public float mainLeft;
	public float levelRight;
	public float levelLeft;
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
