using UnityEngine;
using System;

/// <summary>
/// Contains a selection of game types,  i.e. enums, stucts classes, etc.
/// This is a collection of shared data types for the game.
/// </summary>
#region resource_types
/// <summary>
/// Oblevio game resource tpe is used to define the type of resources at a plot
/// </summary>
[Serializable]
	public enum ResourceType {
		none,
		money,
		supplies,
		seeds, 
		worker,
		eco,
		happy,
		income,
		hunter,
		coconutDrink
		
	}
#endregion
#region level_types
	
	/// <summary>
	/// This indicates the type of level.
	/// <ul>
	/// <li>Regulaar</li>
	/// <li>Secret</li>
	/// <li>Bonus</li>
	/// </ul>
	/// 
	/// </summary>
	[Serializable]
	public enum LevelType {
		regular,
		secret,
		bonus,
	}
#endregion
#region ui_select_types
	
	/// <summary>
	/// This defines the type of ui select pane.
	/// </summary>
	[Serializable]
	public enum UISelectPaneType{
		none,
		blocked,
		empty,
		emptyMini,
		progress,
		office, 
		parking,
		repair,
		housing,
		buildings,
		resource,
		happy,
		house,
		factory,
		greenhouse,
		hotDog,
		tennis,
		playground,
		leeTree1,
		leeTree2,
		ecoEnhancement,
		animal,
		bridge,
		debris,
		treasure,
		mine,
		shaman,
		trader,
		huntersLodge,
		magicFlowerMain,
		magicFlowerOne,
		shamanCaptured,
		coconutHut,
		geyser,
		waterPump,
		progressiveDebris,
		pumpkin,
		weightedTile,
		caveEntrance,
		well,
		debrisLarge

	}
#endregion
	
#region slider_box_types
	
	/// <summary>
	/// Indicates the sides to which a slide box can align to.
	/// </summary>
	public enum SliderBoxAlignment{
		left,
		right,
		top, 
		bottom
	}
	
	/// <summary>
	/// Used to set a the max side, so if a HD box resides to the right of an UI control
	/// the UI control should attempt to be greater than the base char mofidier or positive
	/// with reference to the y axis.
	/// </summary>
	public enum SliderMaxSide{
	positive,
	negative
	}
#endregion
#region OBLEVIO_Profile_defs
	
	/// <summary>
	/// Indicates the game profile difficulty setting.
	/// </summary>
	public enum OBLEVIOProfileFieldDifficulty{
		easy,
		hard,
		corrupt
	}
	
	
	/// <summary>
	/// Jf gprofile dialog data.
	/// This is used to keep track of the last profile dialog
	/// settings for game profile.
	/// </summary>
	public struct JFGprofileDialogData{
		
		public int selectedProfileIndex;
		public OBLEVIOSliderBox profileSliderBox;
		public string newProfileName;
		public OBLEVIOProfileFieldDifficulty newProfileDifficulty;
	}
#endregion
	
#region cursor_defs
	
	/// <summary>
	/// Determines the type of mouse click state. Indicating
	/// the currently display mouse cursor.
	/// </summary>
	public enum CursorState{
		normal,
		hover,
		down
	}
#endregion
	
#region display_defs
	
	public enum OBLEVIODisplayChangeError{
		noError,
		windowResSmall,
		fullResSmall
	}
#endregion
	
#region OBLEVIO_plot_define
	/// <summary>
	/// This defines a plot element type,
	/// a plot element type is used to portray a plots contents.
	/// </summary>
	[Serializable]
	public enum PlotElementType {
		empty,
		emptyMini,
		office,
		tent,
		trailer,
		cabin,
		chalet,
		villa,
		factory,
		greenhouse,
		hotDog,
		tennis,
		playground,
		leeTree1,
		leeTree2,
		flower,
		shrub,
		pond,
		fruitTree,
		bear,
		ape,
		panda,
		tiger,
		elephant,	
		bridgeH,
		bridgeV,
		debris,
		treasure,
		parking,
		mineDown,
		shaman,
		trader,
		huntersLodge,
		magicFlowerMain,
		magicFlowerOne,
		shamanCaptured,
		coconutHut,
		geyser,
		waterPump,
		dam,
		pumpkin,
		bridgeSH,
		bridgeSV,
		weightedTile,
		mineLarge,
		caveEntrance,
		well,
		debrisLarge
		
	}
#endregion
	
#region audio_defs
	
	/// <summary>
	/// OBLEVIOAudio types determine how to handle the managed audio by a OBLEVIOAudioManager.
	/// 
	/// OBLEVIOAudioMusic is used for background music.
	/// 
	/// OBLEVIOAudioSFX represents all other game audio that is not music.
	/// </summary>
	[Serializable]
	public enum OBLEVIOAudioType{
		music,
		sfx
	}
#endregion
#region animWrapDefs	

	/// <summary>
	/// Animation wrap types allow for a way to indicate how playback speed
	/// should be determined.
	///	On Once, the animator will play past the end of the animation, 
	/// at the given speed and fire its on complete delegate call back.
	/// On Loop, the animator will indefinitely loop between 0 and 100% animation progress,
	/// with a speed multiplier equal to the animation speed.
	/// On Ping Post, the animator will move from 0 to 100% and back at the given speed,
	/// keeping the animation speed in time that of how long it takes to get 
	/// to 100% maximum progress.
	/// </summary>
	[Serializable]
	public enum OBLEVIOAnimWrapMode {
		once,
		loop,
		pingPong
	}
#endregion
	
#region UILevelTab_defs
	
	/// <summary>
	/// The level tab button activity.
	/// This indicates the lock state of a UI level tab.
	/// </summary>
	[Serializable]
	public enum UILevelBtnActivity{
		active,
		done,
		locked,
		uiLocked,
		tutLocked,
		inactive
	}
	
	
#endregion
#region jobBoostDefinitions
	/// <summary>
	/// This relates to a job skillset booster, which is used, to make all
	/// agent types much more skillfull in a certain area ie job time or move time.
	/// </summary>
	public enum BoostType{
		agentMoveSpeed,
		agentWorkSpeed,
		agentSpeed
	}
	
	/// <summary>
	/// This indicates which side job a given agent men should work on
	/// this is used by all agents.
	/// </summary>
	[Serializable]
	public enum AgentJobSide{
		left,
		right,
		top,
		bottom
	}
#endregion
	
#region move direction defs
	/// <summary>
	/// The agent move direction is used to determine how an agent will 
	/// animation depending on the x or y out put of the agent.
	/// </summary>
	[Serializable]
	public enum AgentMoveDirection{
		left,
		right,
		up,
		down
	}
#endregion
#region Treasure defs
	
	/// <summary>
	/// This indicates the type of treasure.	
	/// </summary>
	public enum TreasureType{
		money,
		seeds,
		supplies,
		mapPiece
	}
#endregion
#region tutorial defs
	
	/// <summary>
	/// This indicates how a tutorial should start.
	/// 
	/// Immediate indicates that the tutorial will start when
	///the scene is actived.
	///
	/// LevelReady indicates the tutorial will start when the level manager runs its
	///start function.
	///
	///onCall indicates that the tutorial should be called to start by calling start()
	///functions.
	///</summary>
	[Serializable]
	public enum TutorialStart{
		immediate,
		levelReady,
		onCall
	}
	
	/// <summary>
	/// This indicates how a tutorial should advanced.
	///
	///Click indicates the player must (preferably set to left mouse button) 
	///click on the tutor input manager.
	///
	///time indicates to automatically advance the tutorial after a given amount in sceonds
	///has passed.
	///
	///selection indicates to the tutorial to wait for some type of game mouse intervention on a plot
	///game object.
	///
	///resource indicdates to wait for the player to finish a resource drop.
	///
	///customFunction indicates that this tutorial should call on custom functions (scripting) priors
	///to advancing the tutorial.
	///</summary>
	[Serializable]
	public enum TutorialAdvance{
		click,
		time,
		selection,
		uiSelect,
		resourceAdd,
		customFunction,
		none
	}
#endregion
	
#region time medals defs
	
	/// <summary>
	/// This indicates the type of time medal, such as bronze, silver gold or none achieved.
	/// </summary>
	[Serializable]//needs to be serializable or the OBLEVIOLevelData script will error on save/load
	public enum timeMedalType {
			none,
			bronze,
			silver,
			gold
	}
#endregion
