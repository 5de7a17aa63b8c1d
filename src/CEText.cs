/*
 * When Global.mainCtrl.isCE is set, it swaps this renderer's main texture for the one matching
 * Global.gameLanguage (DE, EN, FR or JP); any other language code leaves the material unchanged.
 * Otherwise the GameObject is deactivated.
 */
using UnityEngine;

public class CEText : MonoBehaviour
{
	public Texture textDE;
	public Texture textEN;
	public Texture textFR;
	public Texture textJP;
	
	private void Start()
	{
		if (Global.mainCtrl.isCE == true)
		{	
			switch(Global.gameLanguage)
			{
				case "DE":
					this.renderer.material.SetTexture("_MainTex", textDE);
					break;
				case "EN":
					this.renderer.material.SetTexture("_MainTex", textEN);
					break;
				case "FR":
					this.renderer.material.SetTexture("_MainTex", textFR);
					break;
				case "JP":
					this.renderer.material.SetTexture("_MainTex", textJP);
					break;
			}
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
