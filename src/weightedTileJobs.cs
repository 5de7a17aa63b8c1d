/*
 * Drives a weighted tile that agents load with a resource or unload, tracked in
 * currentResourceCount. Each completed add or remove feeds the active job's costAmounts[0] into
 * updateCurrentResources. That method shows a matching number of weight sprites, moves the tile
 * between zeroWeightPos and maxWeightPos, and marks the tile done when the count equals
 * requiredResourceCount. When this tile and every tile in otherTiles are done, the total effect
 * plays.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;

public class weightedTileJobs : JobPrefab{
	public OBLEVIOMovement tileMoveCtrl;
	public GameObject tileSprite;
	public GameObject groundFrontSprite;
	public GameObject groundBackSprite;
	public GameObject[] weightSprites;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public OBLEVIOEffect weightTileDoneEffect;
	public ParticleSystem weightAddDoneParticle;
	public OBLEVIOAudioTransmitter weightAddRemoveDoneSFX;
	public AudioClip weightAddDoneClip;
	public AudioClip weightRemoveDoneClip;
	public Texture tileDoneTex;
	public weightedTileJobs[] otherTiles;
	public OBLEVIOEffect totalDoneEffect;
	public GameObject iconBlocked;
	
	public int requiredResourceCount;
	[HideInInspector]
	public int currentResourceCount;
	public Vector3 zeroWeightPos;
	public Vector3 maxWeightPos;
	[HideInInspector]
	public bool isDone;
	
	private void OnNewSceneLoadedSubCall(){
		// Do setup after a new scene has loaded
	}
	private void setBlockedIconVisible(bool state){
		if(iconBlocked != null){
			iconBlocked.renderer.enabled = state;
		}
	}
	private void updateProgBar(float progressPercent){
		progressBar.setFrame((Mathf.RoundToInt(progressPercent)));
	}
	
	// Job version specific functions
	public void placeElement(Plot plotObj){
		// The tile counts as built from placement, so only the add and remove jobs run on it.
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = this.elementType;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
	}
	public void prepareForWeightAdd(Plot plotObj){
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
		progressBar.setFrame(0);
	}
	public void onWeightAddStart(){
	}
	public void onWeightAddDone(){
		OBLEVIOAgent[] agents = controllingPlot.getDelegatedAgents();
		foreach(OBLEVIOAgent thisAgent in agents){
			// Agents give up their load once the weight has been added.
			thisAgent.isCarryingResource = false;
			thisAgent.resourceCarryAmount = 0;
		}
		controllingPlot.releaseAgents();
		controllingPlot.setJobProgress(0f);
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		weightAddDoneParticle.Play();
		weightAddRemoveDoneSFX.setClip(weightAddDoneClip,false);
		weightAddRemoveDoneSFX.Play();
		updateCurrentResources();
	}
	public void onWeightAddCancel(){
		controllingPlot.cancelActiveJob(true);
		OBLEVIOAgent[] tmpAgents = controllingPlot.getDelegatedAgents();
		// releaseAgents is called once for each delegated agent, with the second flag chosen by
		// whether that agent still carries a resource.
		for(int i=0; i<tmpAgents.Length; i++){
			if(tmpAgents[i].isCarryingResource){
				controllingPlot.releaseAgents(false,false);
			}else{
				controllingPlot.releaseAgents(false,true);
			}
		}
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
	}
	private void updateCurrentResources(){
		// The amount is added as stored. onWeightRemoveDone gives agents its absolute value, so a
		// negative amount on a remove job lowers the count here.
		currentResourceCount += controllingPlot.activeJobInfo.costAmounts[0];
		int isOneOverride = 0;
		// Any positive count shows at least one weight sprite, even when rounding gives zero.
		if(currentResourceCount > 0){
			isOneOverride = 1;
		}
		
		// Half the sprites cover requiredResourceCount, so the display runs up to twice that
		// amount. With 10 required and 10 sprites, chunkSize is 2: a count of 3 gives
		// RoundToInt(1.5) = 2 sprites, and a count of 1 rounds to 0 but is raised to 1.
		int chunkSize = requiredResourceCount / (weightSprites.Length / 2); 
		int activeIndex = Mathf.Clamp((Mathf.RoundToInt((float)currentResourceCount / (float)chunkSize)),isOneOverride,9999);
		for(int i=0;i<weightSprites.Length;i++){
			if(i<activeIndex){
				weightSprites[i].renderer.enabled = true;
			}else{
				weightSprites[i].renderer.enabled = false;
			}
		}
		
		// The tile moves by count over twice the required amount, clamped to 0 to 1, so at the
		// required count it sits halfway between zeroWeightPos.y and maxWeightPos.y. Only y
		// changes; x and z come from zeroWeightPos.
		float tmpOffset = (maxWeightPos.y - zeroWeightPos.y) * Mathf.Clamp(((float)currentResourceCount / ((float)requiredResourceCount * 2f)),0f,1f);
		float useYPos = zeroWeightPos.y + tmpOffset;
		tileMoveCtrl.setTarget(new Vector3(zeroWeightPos.x,useYPos,zeroWeightPos.z));
		tileMoveCtrl.Play();
		
		// The test is exact equality, so a count that steps past requiredResourceCount without
		// landing on it does not complete the tile.
		if(currentResourceCount == requiredResourceCount){
			isDone = true;
			weightTileDoneEffect.Play();
			tileSprite.renderer.material.SetTexture("_MainTex",tileDoneTex);
			bool isTotalDone = true;
			// With an empty otherTiles array, the total effect plays as soon as this tile is done.
			foreach(weightedTileJobs checkTile in otherTiles){
				if(!checkTile.isDone){
					isTotalDone = false;
					break;
				}
			}
			if(isTotalDone){
				totalDoneEffect.Play();
			}
		}
	}

	public void prepareForWeightRemove(Plot plotObj){
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
		progressBar.setFrame(0);
	}
	public void onWeightRemoveStart(){
		weightAddRemoveDoneSFX.setClip(weightRemoveDoneClip,false);
		weightAddRemoveDoneSFX.Play();
	}
	public void onWeightRemoveDone(){
		OBLEVIOAgent[] agents = controllingPlot.getDelegatedAgents();
		foreach(OBLEVIOAgent thisAgent in agents){
			thisAgent.isCarryingResource = true;
			// Every delegated agent takes the removed amount as the first cost type, made positive
			// with Mathf.Abs.
			thisAgent.resourceCarrying = controllingPlot.activeJobInfo.costTypes[0];
			thisAgent.resourceCarryAmount = Mathf.Abs(controllingPlot.activeJobInfo.costAmounts[0]);
		}
		controllingPlot.releaseAgents(false,false);
		controllingPlot.setJobProgress(0f);
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		updateCurrentResources();
	}
	public void onWeightRemoveCancel(){
		controllingPlot.cancelActiveJob(true);
		controllingPlot.releaseAgents();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
	}
}
