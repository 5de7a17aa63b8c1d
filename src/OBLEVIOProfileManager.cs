using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// Owns the in-memory profile array and its files on disk. Each profile N is stored twice, as
/// profileN.txt and as backup/profilebackupN.txt. Indices stay contiguous from 0, because loading
/// stops at the first missing index.
/// </summary>
public class OBLEVIOProfileManager:MonoBehaviour
{
	void Start ()
	{
	}

	// This method checks if migrated profiles have been copied to the new CE version.
	private void copyProfilesToNewDirectory()
	{
		// Only the check options if the game is the CE version of Campgrounds
		if(Global.mainCtrl.isCE == false)
			return;
		
		// This check is only needed in Windows or Mac
		if((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.OSXPlayer))
		{
			// Skipped on OS version 6.0
			if((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor == 0))
			{
				return;
			}
			
			// The marker file makes the migration run once. If it exists, nothing is copied again
			// and the old folder is not looked for.
			string dataCheckedFile = Global.OBLEVIOPersistentDataPath + "/checked" + sProfileFileFormat;
			if(File.Exists(dataCheckedFile))
				return;
			if(Directory.Exists(Global.OBLEVIOPersistentDataPathOld))
			{
				// Copy the active profile
				int profileTestCount = 0;
				string filePathActiveOld = Global.OBLEVIOPersistentDataPathOld + sActivePath;
				string filePathActive = Global.OBLEVIOPersistentDataPath + sActivePath;
				string filePathUse = string.Empty;
				string filePathBackupUse = string.Empty;
				string filePathOldUse = string.Empty;
				string filePathBackupOldUse = string.Empty;
				
				// Existing files in the new location are never overwritten, so saves already made
				// in the new edition win over old ones.
				if(File.Exists(filePathActiveOld) && !File.Exists(filePathActive))
				{
					// Copies the active1 file.  Overwrite is not allowed for the active1 file
					File.Copy(filePathActiveOld, filePathActive);
				}
				
				// Copy the profiles and the backups
				while(true)
				{
					filePathOldUse = Global.OBLEVIOPersistentDataPathOld + sProfilePath + profileTestCount + sProfileFileFormat;
					filePathUse = Global.OBLEVIOPersistentDataPath + sProfilePath + profileTestCount + sProfileFileFormat;
					
					if(File.Exists(filePathOldUse))
					{
						// Copies the profile files.  Overwrite is not allowed for profile files.
						if(!File.Exists(filePathUse))
							File.Copy(filePathOldUse, filePathUse);
					}
					else
					{
						// Breaks if the profile file doesn't exist
						break;
					}
					
					profileTestCount++;
				} //end while
				
				// This section of code is used to handle the backup folder that the migrated game creates,
				//			but the old prod game doesn't
				if(Directory.Exists(Global.OBLEVIOPersistentDataPathOld + backupDirectory))
				{
					profileTestCount = 0;
					
					while(true)
					{
						filePathBackupOldUse = Global.OBLEVIOPersistentDataPathOld + sProfilePathBackup + profileTestCount + sProfileFileFormat;
						filePathBackupUse = Global.OBLEVIOPersistentDataPath + sProfilePathBackup + profileTestCount + sProfileFileFormat;
						
						// Copy the backup profile
						if(File.Exists(filePathBackupOldUse))
						{
							if(!File.Exists(filePathBackupUse))
								File.Copy(filePathBackupOldUse, filePathBackupUse);
						}
						else
						{
							// Breaks if the profile backup file doesn't exist
							break;
						}
						
						profileTestCount++;
					} //end while
				}
				
				// Deletes the old directory (no use of it anymore).  We do not want to cause confusion for the user.
				// 			If something goes wrong with the migration process or they become confused with more than one save location to go to.
				Directory.Delete((Global.OBLEVIOPersistentDataPathOld.Replace("/Campgrounds_TheEndorusExpeditionCE", string.Empty)), true);
			} //end if - old folder exists
			
			// Written even when there was no old folder, so this check is not repeated on later
			// launches.
			File.CreateText(dataCheckedFile).Close();
		} //end if - windows or OSX
	}//end method

	//Reads Profile files and loads/completes profiles.  Establishes active profile.
	public bool loadProfiles()
	{
		// Creates the needed OBLEVIO profile directory if it does not exist
		if(!Directory.Exists(Global.OBLEVIOPersistentDataPath))
		{
			// The data and backup directories must exist before migration copies into them and
			// before any backup file is written.
			Directory.CreateDirectory(Global.OBLEVIOPersistentDataPath);
		}
		// Creates the needed OBLEVIO profile backup directory if it does not exist
		if(!Directory.Exists(Global.OBLEVIOPersistentDataPath + backupDirectory))
		{
			Directory.CreateDirectory(Global.OBLEVIOPersistentDataPath + backupDirectory);
		}
		
		// Copies profiles from the old data location if needed
		copyProfilesToNewDirectory();
		
		// Read active profile name
		string activeName = null;
		string activePath = Global.OBLEVIOPersistentDataPath + sActivePath;
		if(File.Exists(activePath))
		{
			using (StreamReader activeReader = File.OpenText(activePath))
			{
				string tempActiveName = activeReader.ReadLine();
				if(tempActiveName != null)
				{
					activeName = tempActiveName.Trim();
				}
			}
		}
		
		//Count number of profiles
		int iProfileCounter = 0;
		string filePathUse = string.Empty;
		string filePathBackupUse = string.Empty;
		profileCount = 0;
		
		// Counts profiles from index 0 and stops at the first index where neither the primary nor
		// the backup exists. Any profile files after a gap are ignored. A missing primary is
		// restored from its backup before parsing.
		while(true)
		{
			filePathUse = Global.OBLEVIOPersistentDataPath + sProfilePath + iProfileCounter + sProfileFileFormat;
			filePathBackupUse = Global.OBLEVIOPersistentDataPath + sProfilePathBackup + iProfileCounter + sProfileFileFormat;
			if(File.Exists(filePathUse))
			{
				// If activeProfile.txt is missing or empty, the name of profile 0 becomes the
				// active name.
				if((activeName == null) || (activeName == string.Empty))
				{
					if(iProfileCounter == 0)
					{
						using (StreamReader actProReader = File.OpenText(filePathUse))
						{
							activeName = (actProReader.ReadLine() ?? string.Empty).Trim();
						}
					} //end if - first profile
				} //end if - activeName is null or empty
				
				profileCount++;
			}
			else if (File.Exists(filePathBackupUse))  // Uses the backup profile
			{
				File.Copy(filePathBackupUse, filePathUse, true);

				if((activeName == null) || (activeName == string.Empty))
				{
					if(iProfileCounter == 0)
					{
						using (StreamReader actProReader = File.OpenText(filePathBackupUse))
						{
							activeName = (actProReader.ReadLine() ?? string.Empty).Trim();
						}
					} //end if - first profile
				} //end if - activeName is null or empty
				
				profileCount++;
			}
			else //file does not exist and no backup version - last profile has been found
			{
				break;
			}
			iProfileCounter++;
		} //end while
		
		// Returns false when no profile files exist at all. The profiles array is left untouched
		// in that case.
		if(profileCount == 0)
		{
			return false;
		}
		
		//Initialize profiles array
		profiles = new OBLEVIOProfile[profileCount];
		for(int p = 0; p < profileCount; p++)
		{
			// Every slot starts as a deep copy of the template, so fields that are never parsed
			// keep their template defaults and lengths.
			profiles[p] = copyProfile(profileTemplate);
		}
		
		//Parse profiles for info
		string delimiterString = "\t";
		char[] delimiter = delimiterString.ToCharArray();
		string profileFilePath = string.Empty;
		string profileFilePathBackup = string.Empty;
		bool returnBool = false;
		//Needed for when profile files become corrupted
		ArrayList deleteThisProfileIndex = new ArrayList();
		
		for(int p = 0; p < profileCount; p++)
		{
			//Original profile
			profileFilePath = Global.OBLEVIOPersistentDataPath + sProfilePath + p + sProfileFileFormat;
			//Backup profile
			profileFilePathBackup = Global.OBLEVIOPersistentDataPath + sProfilePathBackup + p + sProfileFileFormat;
			using (StreamReader profileReader = File.OpenText(profileFilePath))
			{
				// Place the profile backup copy in the backup folder
				if(!File.Exists(profileFilePathBackup))
				{
					File.Copy(profileFilePath, profileFilePathBackup, true);
				}
				using (StreamReader backUpProfileReader = File.OpenText(profileFilePathBackup))
				{
					// File layout, read in this order: line 1 is the name, line 2 the difficulty,
					// then one line per template bool field, int field, float field and string
					// field, in template order. Each field line is "fieldName<TAB>type<TAB>v1 v2
					// ...".
					returnBool = true;
					
					// Gets the name of the profile - name of the field will be checked and repaired by the backup profile if it gets corrupted
					profiles[p].name = (profileReader.ReadLine() ?? string.Empty).Trim();
	
					//if profile name is corrupted, use the backup name
					if((profiles[p].name == null) || (profiles[p].name == string.Empty))
					{
						profiles[p].name = (backUpProfileReader.ReadLine() ?? string.Empty).Trim();
						
						//if profile name is still corrupted, mark profile to be deleted
						if((profiles[p].name == null) || (profiles[p].name == string.Empty))
						{
							deleteThisProfileIndex.Add(p);
							// continue skips the rest of this profile, including the saveProfile
							// call, so a profile marked for deletion is never rewritten.
							continue;
						} //end if ((profiles[p].name == null...)
					}
					else //end if corrupted name
					{
						// The primary and backup readers must stay on the same line number, so a
						// backup line is read and dropped even when the primary line is good.
						// Without this, every later repair would read the wrong backup field.
						backUpProfileReader.ReadLine(); //takes up the name spot on the backup so it is not used twice
					}
					
					// Get the difficulty of the profile
					profiles[p].difficulty = stringToDifficulty((profileReader.ReadLine() ?? string.Empty).Trim());
					
					//if profile difficulty is corrupted, use the backup difficulty
					if(profiles[p].difficulty == OBLEVIOProfileFieldDifficulty.corrupt)
					{
						profiles[p].difficulty =
							stringToDifficulty((backUpProfileReader.ReadLine() ?? string.Empty).Trim());
						if(profiles[p].difficulty == OBLEVIOProfileFieldDifficulty.corrupt)
						{
							deleteThisProfileIndex.Add(p);
							continue;
						} //end if ((profiles[p].difficulty == OBLEVIOProfileFieldDifficulty.corrupt...)
					}
					else //end if corrupted difficulty
					{
						backUpProfileReader.ReadLine(); //takes up the difficulty spot on the backup so it is not used twice
					}
					
					// The active profile is chosen by name match. Its index stays 0 when no name
					// matches.
					if(profiles[p].name == activeName)
					{
						setActiveProfile(p);
					}
					
					bool breakProfileCheck;
					
					// Check the Bool Fields
					breakProfileCheck = false;
					for(int i = 0; i < profileTemplate.BoolFields.Length; i++)
					{
						// Both lines are read on every pass, whether or not the backup is needed,
						// to keep the two readers aligned field by field.
						string profileLine = profileReader.ReadLine();
						string backUpLine = backUpProfileReader.ReadLine();
						
						//do delimiters and array processing
						if(checkDataFieldForCorrupt("bool", profileLine, i, p, delimiter))
						{
							// The profile is dropped only if both the primary and backup lines for
							// the same field fail.
							breakProfileCheck = checkDataFieldForCorrupt("bool", backUpLine, i, p, delimiter);
						}
						
						if(breakProfileCheck)
						{
							break;
						}
					}
					
					if(breakProfileCheck)
					{
						deleteThisProfileIndex.Add(p);
						continue;
					}
					
					// Check the Int Fields
					breakProfileCheck = false;
					for(int i = 0; i < profileTemplate.IntFields.Length; i++)
					{
						string profileLine = profileReader.ReadLine();
						string backUpLine = backUpProfileReader.ReadLine();
						
						//do delimiters and array processing
						if(checkDataFieldForCorrupt("int", profileLine, i, p, delimiter))
						{
							breakProfileCheck = checkDataFieldForCorrupt("int", backUpLine, i, p, delimiter);
						}
						
						if(breakProfileCheck)
						{
							break;
						}
					}
					
					if(breakProfileCheck)
					{
						deleteThisProfileIndex.Add(p);
						continue;
					}
					
					// Check the Float Fields
					breakProfileCheck = false;
					for(int i = 0; i < profileTemplate.FloatFields.Length; i++)
					{
						string profileLine = profileReader.ReadLine();
						string backUpLine = backUpProfileReader.ReadLine();
						
						//do delimiters and array processing
						if(checkDataFieldForCorrupt("float", profileLine, i, p, delimiter))
						{
							breakProfileCheck = checkDataFieldForCorrupt("float", backUpLine, i, p, delimiter);
						}
						
						if(breakProfileCheck)
						{
							break;
						}
					}
					
					if(breakProfileCheck)
					{
						deleteThisProfileIndex.Add(p);
						continue;
					}
					
					// Check the String Fields
					breakProfileCheck = false;
					for(int i = 0; i < profileTemplate.StringFields.Length; i++)
					{
						string profileLine = profileReader.ReadLine();
						string backUpLine = backUpProfileReader.ReadLine();
						
						//do delimiters and array processing
						if(checkDataFieldForCorrupt("string", profileLine, i, p, delimiter))
						{
							breakProfileCheck = checkDataFieldForCorrupt("string", backUpLine, i, p, delimiter);
						}
						
						if(breakProfileCheck)
						{
							break;
						}
					}
					
					if(breakProfileCheck)
					{
						deleteThisProfileIndex.Add(p);
						continue;
					}
				}//end using
			}//end using
				
			//saveProfile, so if something was corrected, it is fixed and saved
			saveProfile(p);
			
		}//end for
		
		if(deleteThisProfileIndex.Count > 0)
		{
			// Deletes from the highest marked index down. deleteProfile shifts every later profile
			// down by one, so going upward would make the remaining marked indices point at the
			// wrong profiles.
			for(int c = deleteThisProfileIndex.Count - 1; c >= 0; c--)
			{
				int indexToDelete = (int)deleteThisProfileIndex[c];
				
				// forceDelete is true so a corrupt profile that matched the active name can still
				// be removed.
				deleteProfile(indexToDelete, true);
			}
			
			Debug.LogWarning("One or more profiles have been deleted due to irrepairable corruption");
			Global.profileDeleted = true;
		}
		
		// Reached when every loaded profile was corrupt and has been deleted. The player must
		// create a new profile.
		if(profileCount <= 0)
		{
			Debug.LogWarning("No more profiles exist, player must create one");
			profileCount = 0;
			returnBool = false;
			activeProfileIndex = 0;
			return false;
		}
		
		// Rewrites activeProfile.txt so it names a profile that still exists after any deletions.
		saveActivePath();
		return returnBool;
	}//end method - loadProfiles
	
	//process, delimit, check for corruption
	private bool checkDataFieldForCorrupt(string fieldDataType, string line, int fieldIndex, int profileIndex, char[] delimiters)
	{
		bool isCorrupt = false;
		if(line == null)
		{
			string field = string.Empty;
			switch(fieldDataType)
			{
			case "bool":
				field = profileTemplate.BoolFields[fieldIndex].fieldName;
				break;
			case "int":
				field = profileTemplate.IntFields[fieldIndex].fieldName;
				break;
			case "float":
				field = profileTemplate.FloatFields[fieldIndex].fieldName;
				break;
			case "string":
				field = profileTemplate.StringFields[fieldIndex].fieldName;
				break;
			}
			
			Debug.LogWarning("ERROR: line is empty, fieldDataType: " + fieldDataType +
				             ", profileIndex: " + profileIndex + ".  Looking for fieldName: " + field);
			isCorrupt = true;
			return isCorrupt;
		}
		
		// Splits on tabs: chunks[0] is the name, chunks[1] the type, and chunks[2] the values.
		// Anything after a third tab is ignored.
		string[] chunks = line.Split(delimiters);
		string templateField = string.Empty;
		
		string fieldNameOnLine = chunks[0];
		switch(fieldDataType)
		{
		case "bool":
			templateField = profileTemplate.BoolFields[fieldIndex].fieldName;
			break;
		case "int":
			templateField = profileTemplate.IntFields[fieldIndex].fieldName;
			break;
		case "float":
			templateField = profileTemplate.FloatFields[fieldIndex].fieldName;
			break;
		case "string":
			templateField = profileTemplate.StringFields[fieldIndex].fieldName;
			break;
		}
		
		if(fieldNameOnLine == templateField)
		{
			string fieldDataTypeOnLine = string.Empty;
			if(chunks.Length > 1)
			{
				fieldDataTypeOnLine = chunks[1];
			}
			else
			{
				Debug.LogWarning("ERROR: dataType is empty, fieldName: " + fieldNameOnLine + ", fieldDataType: " + fieldDataType +
				                 ", profileIndex: " + profileIndex);
				isCorrupt = true;
				return isCorrupt;
			}
			string fieldDataOnLine = string.Empty;
			if(chunks.Length > 2)
			{
				fieldDataOnLine = chunks[2];
			}
			else
			{
				Debug.LogWarning("ERROR: data is empty, fieldName: " + fieldNameOnLine + ", fieldDataType: " + fieldDataType +
				                 ", profileIndex: " + profileIndex);
				isCorrupt = true;
				return isCorrupt;
			}
			//check line for data type
			//convert into appropriate array type
			isCorrupt = !processData(profileIndex, fieldNameOnLine, fieldDataTypeOnLine, fieldDataOnLine);
		}//end if name checks out
		else
		{
			Debug.LogWarning("ERROR: fieldName: '" + fieldNameOnLine + "' does not match with profileTemplate fieldName: '"
			                 + templateField + "' of data type: '" + fieldDataType  + "' in profileIndex: " + profileIndex);
			isCorrupt = true;
		}
		return isCorrupt;
	}//end method checkDataFieldForCorrupt
	
	/// <summary>
	/// Only the exact lowercase strings "easy" and "hard" are accepted. Anything else, including
	/// surrounding case changes, yields corrupt. These strings match what difficulty.ToString()
	/// writes for those values.
	/// </summary>
	private OBLEVIOProfileFieldDifficulty stringToDifficulty(string difficultyString)
	{
		OBLEVIOProfileFieldDifficulty difficultyReturn = OBLEVIOProfileFieldDifficulty.easy;
		switch(difficultyString)
		{
		case "easy":
			difficultyReturn = OBLEVIOProfileFieldDifficulty.easy;
			break;
		case "hard":
			difficultyReturn = OBLEVIOProfileFieldDifficulty.hard;
			break;
		default:
			difficultyReturn = OBLEVIOProfileFieldDifficulty.corrupt;
			break;
		}
		return difficultyReturn;
	}//end method - stringToDifficulty
	
	//checks name to verify right type, passes off to correct method
	private bool processData(int profileIndex, string fieldName, string dataType, string data)
	{
		switch(dataType)
		{
		case "bool":
			return processDataBool(profileIndex, fieldName, data);
		case "int":
			return processDataInt(profileIndex, fieldName, data);
		case "float":
			return processDataFloat(profileIndex, fieldName, data);
		case "string":
			return processDataString(profileIndex, fieldName, data);
		default:
			Debug.LogWarning("ERROR: dataType does not match any options, fieldName: " + fieldName +
				             ", profileIndex: " + profileIndex + ", attempted dataType: " + dataType);
			return false;
		}
	}//end method - processData
	
	private bool processDataBool(int profileIndex, string fieldName, string data)
	{
		string delimiterString = " ";
		char[] delimiter = delimiterString.ToCharArray();
		// Values are separated by single spaces, so a double space produces an empty chunk. An
		// empty chunk fails the bool, int and float parsers.
		string[] chunks = data.Split(delimiter);
		
		bool[] multData = new bool[chunks.Length];
		
		for(int i = 0; i < multData.Length; i++)
		{
			bool isGoodData;
			if(System.Boolean.TryParse(chunks[i], out isGoodData))
			{
				multData[i] = isGoodData;
			}
			else
			{
				Debug.LogWarning("ERROR: bool data is not True or False, profileIndex: " + profileIndex +
				                 ", fieldName: " + fieldName + ", index in data: " + i);
				return false;
			}
		}
		
		return setDataBool(profileIndex, fieldName, multData);
	}//end method - processDataBool
	
	private bool processDataInt(int profileIndex, string fieldName, string data)
	{
		string delimiterString = " ";
		char[] delimiter = delimiterString.ToCharArray();
		string[] chunks = data.Split(delimiter);
		
		int[] multData = new int[chunks.Length];
		
		for(int i = 0; i < multData.Length; i++)
		{
			int isGoodData;
			if(int.TryParse(chunks[i], out isGoodData))
			{
				multData[i] = isGoodData;
			}
			else
			{
				Debug.LogWarning("ERROR: int data is not an Int32, profileIndex: " + profileIndex +
				                 ", fieldName: " + fieldName + ", index in data: " + i);
				return false;
			}
		}
		
		return setDataInt(profileIndex, fieldName, multData);
	}//end method - processDataInt
	
	private bool processDataFloat(int profileIndex, string fieldName, string data)
	{
		string delimiterString = " ";
		char[] delimiter = delimiterString.ToCharArray();
		string[] chunks = data.Split(delimiter);
		
		float[] multData = new float[chunks.Length];
		
		for(int i = 0; i < multData.Length; i++)
		{
			float isGoodData;
			// float.TryParse and the float ToString used when saving both use the current
			// culture's number format.
			if(float.TryParse(chunks[i], out isGoodData))
			{
				multData[i] = isGoodData;
			}
			else
			{
				Debug.LogWarning("ERROR: float data is not a Single, profileIndex: " + profileIndex +
				                 ", fieldName: " + fieldName + ", index in data: " + i);
				return false;
			}
		}
		
		return setDataFloat(profileIndex, fieldName, multData);
	}//end method processDataFloat
	
	private bool processDataString(int profileIndex, string fieldName, string data)
	{
		string delimiterString = " ";
		char[] delimiter = delimiterString.ToCharArray();
		// A string value that contains a space splits into extra elements, which then fail the
		// template length check in setDataString.
		string[] chunks = data.Split(delimiter);
		
		string[] multData = new string[chunks.Length];
		
		for(int i = 0; i < multData.Length; i++)
		{
			multData[i] = Convert.ToString(chunks[i]);
		}
		
		return setDataString(profileIndex, fieldName, multData);
	}//end method processDataString
	
	//use created name and difficulty to create new profile with default settings, do not set as active profile yet, return index for external save/load calls; return -1 on error
	public int createNewProfile(string newName, OBLEVIOProfileFieldDifficulty newDifficulty)
	{
		//profiles array may not yet be instantiated the first time
		if(profileCount > 0)
		{
			for(int i = 0; i < profiles.Length; i++)
			{
				if(newName == profiles[i].name)
				{
					Debug.LogWarning("ERROR: profile already exists with name: " + newName + ", cannot createNewProfile");
					return -1;
				}
			}
		}
		
		profileCount++;
		
		int returnIndex = -1;
		// When the count is 1, the array is built fresh, because on first use profiles may never
		// have been allocated.
		if(profileCount == 1)
		{
			profiles = new OBLEVIOProfile[profileCount];
			profiles[0] = copyProfile(profileTemplate);
			profiles[0].name = newName;
			profiles[0].difficulty = newDifficulty;
			returnIndex = 0;
		}
		else
		{
			OBLEVIOProfile[] newProfiles = new OBLEVIOProfile[profileCount];
			for(int i = 0; i < profileCount; i++)
			{
				if(i == profileCount - 1)
				{
					newProfiles[i] = copyProfile(profileTemplate);
					newProfiles[i].name = newName;
					newProfiles[i].difficulty = newDifficulty;
					returnIndex = i;
				}
				else
				{
					newProfiles[i] = copyProfile(profiles[i]);
				}
			}
			
			//reinitialize profiles array
			profiles = null;
			profiles = new OBLEVIOProfile[profileCount];
			for(int i = 0; i < profileCount; i++)
			{
				profiles[i] = copyProfile(newProfiles[i]);
			}
		}
		
		return returnIndex;
	}//end createNewProfile
	
	/// <summary>
	/// Deep copy: every field array and data array is new, so the copy and the source share no
	/// arrays. Null or empty field groups in the source stay null in the copy.
	/// </summary>
	private OBLEVIOProfile copyProfile(OBLEVIOProfile source)
	{
		OBLEVIOProfile copiedProfile = new OBLEVIOProfile();
		
		copiedProfile.name = source.name;
		copiedProfile.difficulty = source.difficulty;
		
		if(source.BoolFields != null && source.BoolFields.Length > 0)
		{
			copiedProfile.BoolFields = new OBLEVIOProfileFieldBool[source.BoolFields.Length];
			for(int i = 0; i < source.BoolFields.Length; i++)
			{
				copiedProfile.BoolFields[i] = new OBLEVIOProfileFieldBool();
				copiedProfile.BoolFields[i].fieldName = source.BoolFields[i].fieldName;
				copiedProfile.BoolFields[i].data = new bool[source.BoolFields[i].data.Length];
				for(int j = 0; j < source.BoolFields[i].data.Length; j++)
				{
					copiedProfile.BoolFields[i].data[j] = source.BoolFields[i].data[j];
				}
			}
		}

		if(source.IntFields != null && source.IntFields.Length > 0)
		{
			copiedProfile.IntFields = new OBLEVIOProfileFieldInt[source.IntFields.Length];
			for(int i = 0; i < source.IntFields.Length; i++)
			{
				copiedProfile.IntFields[i] = new OBLEVIOProfileFieldInt();
				copiedProfile.IntFields[i].fieldName = source.IntFields[i].fieldName;
				copiedProfile.IntFields[i].data = new int[source.IntFields[i].data.Length];
				for(int j = 0; j < source.IntFields[i].data.Length; j++)
				{
					copiedProfile.IntFields[i].data[j] = source.IntFields[i].data[j];
				}
			}
		}

		if(source.FloatFields != null && source.FloatFields.Length > 0)
		{
			copiedProfile.FloatFields = new OBLEVIOProfileFieldFloat[source.FloatFields.Length];
			for(int i = 0; i < source.FloatFields.Length; i++)
			{
				copiedProfile.FloatFields[i] = new OBLEVIOProfileFieldFloat();
				copiedProfile.FloatFields[i].fieldName = source.FloatFields[i].fieldName;
				copiedProfile.FloatFields[i].data = new float[source.FloatFields[i].data.Length];
				for(int j = 0; j < source.FloatFields[i].data.Length; j++)
				{
					copiedProfile.FloatFields[i].data[j] = source.FloatFields[i].data[j];
				}
			}
		}

		if(source.StringFields != null && source.StringFields.Length > 0)
		{
			copiedProfile.StringFields = new OBLEVIOProfileFieldString[source.StringFields.Length];
			for(int i = 0; i < source.StringFields.Length; i++)
			{
				copiedProfile.StringFields[i] = new OBLEVIOProfileFieldString();
				copiedProfile.StringFields[i].fieldName = source.StringFields[i].fieldName;
				copiedProfile.StringFields[i].data = new string[source.StringFields[i].data.Length];
				for(int j = 0; j < source.StringFields[i].data.Length; j++)
				{
					copiedProfile.StringFields[i].data[j] = source.StringFields[i].data[j];
				}
			}
		}

		return copiedProfile;
	}//end method - copyProfile
	
	public bool getIsSaving()
	{
		return isSaving;
	}
	
	//saves just active path information if profile doesnt yet exist/loaded
	public void saveActivePath()
	{
		string activePath = Global.OBLEVIOPersistentDataPath + sActivePath;
		using (StreamWriter activeWriter = File.CreateText(activePath))
		{
			activeWriter.WriteLine(profiles[activeProfileIndex].name);
		}
	}
	
	//saves both active path information and profile
	public void saveActiveProfile()
	{
		isSaving = true;
		
		//Save/Update active profile data
		saveActivePath();
		saveProfile(activeProfileIndex);
	}//end method - saveActiveProfile
	
	//saves Profile file to disk using index
	public void saveProfile(int profileIndex)
	{
		//Saves two versions of the profile, the original and the backup
		saveProfileWork(sProfilePath,profileIndex); //Normal profile file save
		saveProfileWork(sProfilePathBackup,profileIndex); //Backup profile file
	}//end method - saveProfile
	
	/// <summary>
	/// Overwrites the whole file. The line order here must match the read order in loadProfiles.
	/// isSaving is true only while the write runs.
	/// </summary>
	public void saveProfileWork(string usePath, int profileIndex)
	{
		isSaving = true;
		
		string profilePath = Global.OBLEVIOPersistentDataPath + usePath + profileIndex.ToString() + sProfileFileFormat;
		using (StreamWriter profileWriter = File.CreateText(profilePath))
		{
			profileWriter.WriteLine(profiles[profileIndex].name);
			profileWriter.WriteLine(profiles[profileIndex].difficulty.ToString());
			
			if(profiles[profileIndex].BoolFields != null)
			{
				for(int i = 0; i < profiles[profileIndex].BoolFields.Length; i++)
				{
					string saveString = profiles[profileIndex].BoolFields[i].fieldName + "\tbool\t";
					int multSaveCount = profiles[profileIndex].BoolFields[i].data.Length;
					for(int j = 0; j < multSaveCount; j++)
					{
						if(j > 0)
						{
							saveString = saveString + " ";
						}
						saveString = saveString + profiles[profileIndex].BoolFields[i].data[j].ToString();
					} //end for j
					profileWriter.WriteLine(saveString);
				} //end for i
			} //end if
			
			if(profiles[profileIndex].IntFields != null)
			{
				for(int i = 0; i < profiles[profileIndex].IntFields.Length; i++)
				{
					string saveString = profiles[profileIndex].IntFields[i].fieldName + "\tint\t";
					int multSaveCount = profiles[profileIndex].IntFields[i].data.Length;
					for(int j = 0; j < multSaveCount; j++)
					{
						if(j > 0)
						{
							saveString = saveString + " ";
						}
						saveString = saveString + profiles[profileIndex].IntFields[i].data[j].ToString();
					} //end for j
					profileWriter.WriteLine(saveString);
				} //end for i
			} //end if
			
			if(profiles[profileIndex].FloatFields != null)
			{
				for(int i = 0; i < profiles[profileIndex].FloatFields.Length; i++)
				{
					string saveString = profiles[profileIndex].FloatFields[i].fieldName + "\tfloat\t";
					int multSaveCount = profiles[profileIndex].FloatFields[i].data.Length;
					for(int j = 0; j < multSaveCount; j++)
					{
						if(j > 0)
						{
							saveString = saveString + " ";
						}
						saveString = saveString + profiles[profileIndex].FloatFields[i].data[j].ToString();
					} //end for j
					profileWriter.WriteLine(saveString);
				} //end for i
			} //end if
			
			if(profiles[profileIndex].StringFields != null)
			{
				for(int i = 0; i < profiles[profileIndex].StringFields.Length; i++)
				{
					string saveString = profiles[profileIndex].StringFields[i].fieldName + "\tstring\t";
					int multSaveCount = profiles[profileIndex].StringFields[i].data.Length;
					for(int j = 0; j < multSaveCount; j++)
					{
						if(j > 0)
						{
							saveString = saveString + " ";
						}
						saveString = saveString + profiles[profileIndex].StringFields[i].data[j].ToString();
					} //end for j
					profileWriter.WriteLine(saveString);
				} //end for i
			} //end if
		}
		
		isSaving = false;
	}//end method - saveProfileWork
	
	//delete a profile and reorganize
	public bool deleteProfile(int profileIndex)
	{
		return deleteProfile(profileIndex,false);
	}
	/// <summary>
	/// Removes index profileIndex and shifts later profiles down by one. For example, deleting 1 of
	/// 4 moves profiles 2 and 3 to 1 and 2, rewrites their files, and then deletes profile3 and its
	/// backup. The active profile can be deleted only when forceDelete is true.
	/// </summary>
	public bool deleteProfile(int profileIndex, bool forceDelete)
	{
		//should never delete the current active profile; force delete is for when the Profile files are getting deleted
		if((activeProfileIndex == profileIndex) && !forceDelete)
		{
			Debug.LogWarning("ERROR: cannot delete active profile, profileIndex: " + profileIndex);
			return false;
		}
		if(profileIndex < 0)
		{
			Debug.LogWarning("ERROR: cannot delete profile of negative index: " + profileIndex);
			return false;
		}
		isSaving = true;
		
		//create new empty set of profiles to loop through
		profileCount--;
		OBLEVIOProfile[] newProfiles = new OBLEVIOProfile[profileCount];
		for(int i = 0; i < profileCount; i++)
		{
			// Every slot at or after the deleted index takes the next profile.
			if(i >= profileIndex)
			{
				newProfiles[i] = copyProfile(profiles[i+1]);
			}
			else
			{
				newProfiles[i] = copyProfile(profiles[i]);
			}
		}
		
		//reinitialize profiles array, save and rewrite profiles
		profiles = null;
		profiles = new OBLEVIOProfile[profileCount];
		for(int i = 0; i < profileCount; i++)
		{
			profiles[i] = copyProfile(newProfiles[i]);
			// Only shifted indices need rewriting. Files before profileIndex are unchanged.
			if(i >= profileIndex)
			{
				saveProfile(i);
			}
		}
		
		//update activeProfileIndex if necessary; a force-deleted active last profile hands over to
		//the new last one
		if(profileIndex < activeProfileIndex || activeProfileIndex >= profileCount)
		{
			activeProfileIndex--;
		}
		
		//delete last profile file on disk
		int lastProfileIndex = profileCount;
		string deletionPath = Global.OBLEVIOPersistentDataPath + sProfilePath + lastProfileIndex.ToString() + sProfileFileFormat;
		if(File.Exists(deletionPath))
		{
			File.Delete(deletionPath);
		}
		
		// Delete backup if one exists
		deletionPath = Global.OBLEVIOPersistentDataPath + sProfilePathBackup + lastProfileIndex.ToString() + sProfileFileFormat;
		if(File.Exists(deletionPath))
		{
			File.Delete(deletionPath);
		}
		
		isSaving = false;
		return true;
	}//end deleteProfile
	
	//checks whether a profile can be deleted
	public bool checkCanDeleteProfile(int profileIndex)
	{
		//should never delete the current active profile
		if(activeProfileIndex == profileIndex)
		{
			Debug.LogWarning("ERROR: cannot delete active profile, profileIndex: " + profileIndex);
			return false;
		}
		return true;
	}

	public int getProfileCount()
	{
		return profileCount;
	}
	
	public int getActiveProfileIndex()
	{
		return activeProfileIndex;
	}
	
	public string getDataName(int profileIndex)
	{
		return profiles[profileIndex].name;
	}
	
	public OBLEVIOProfileFieldDifficulty getDataDifficulty(int profileIndex)
	{
		return profiles[profileIndex].difficulty;
	}
	
	public bool doesProfileNameExist(string profileName)
	{
		//profiles array may not be instantiated yet
		if(profileCount <= 0)
			return false;
		
		for(int i = 0; i < profiles.Length; i++)
		{
			// Case-insensitive comparison, so "Sam" and "sam" count as the same name.
			if(profileName.ToLower() == profiles[i].name.ToLower())
				return true;
		}
		
		return false;
	}

	//get copies of profile data
	public bool[] getDataBool(string fieldName, int profileIndex)
	{
		bool[] returnBool = null;
		bool foundFieldName = false;
		for(int i = 0, j = profiles[profileIndex].BoolFields.Length; i < j; i++)
		{
			if(profiles[profileIndex].BoolFields[i].fieldName == fieldName)
			{
				foundFieldName = true;
				int returnLength = profiles[profileIndex].BoolFields[i].data.Length;
				returnBool = new bool[returnLength];
				for(int k = 0; k < returnLength; k++)
				{
					returnBool[k] = profiles[profileIndex].BoolFields[i].data[k];
				}
				break;
			}
		}
		if(!foundFieldName)
		{
			Debug.LogWarning("ERROR: no match found for BoolField: " + fieldName + " in profileIndex: " + profileIndex);
		}
		
		return returnBool;
	}//end method - getDataBool
	
	public int[] getDataInt(string fieldName, int profileIndex)
	{
		int[] returnInt = null;
		bool foundFieldName = false;
		for (int i = 0, j = profiles[profileIndex].IntFields.Length; i < j; i++)
		{
			if(profiles[profileIndex].IntFields[i].fieldName == fieldName)
			{
				foundFieldName = true;
				int returnLength = profiles[profileIndex].IntFields[i].data.Length;
				returnInt = new int[returnLength];
				for(int k = 0; k < returnLength; k++)
				{
					returnInt[k] = profiles[profileIndex].IntFields[i].data[k];
				}
				break;
			}
		}
		if(!foundFieldName)
		{
			Debug.LogWarning("ERROR: no match found for IntFields: " + fieldName + " in profileIndex: " + profileIndex);
		}
		
		return returnInt;
	}//end method - getDataInt
	
	public float[] getDataFloat(string fieldName, int profileIndex)
	{
		float[] returnFloat = null;
		bool foundFieldName = false;
		for(int i = 0, j = profiles[profileIndex].FloatFields.Length; i < j; i++)
		{
			if(profiles[profileIndex].FloatFields[i].fieldName == fieldName)
			{
				foundFieldName = true;
				int returnLength = profiles[profileIndex].FloatFields[i].data.Length;
				returnFloat = new float[returnLength];
				for(int k = 0; k < returnLength; k++)
				{
					returnFloat[k] = profiles[profileIndex].FloatFields[i].data[k];
				}
				break;
			}
		}
		if(!foundFieldName)
		{
			Debug.LogWarning("ERROR: no match found for FloatFields: " + fieldName + " in profileIndex: " + profileIndex);
		}
		
		return returnFloat;
	}//end method - getDataFloat
	
	public string[] getDataString(string fieldName, int profileIndex)
	{
		string[] returnString = null;
		bool foundFieldName = false;
		for(int i = 0, j = profiles[profileIndex].StringFields.Length; i < j; i++)
		{
			if(profiles[profileIndex].StringFields[i].fieldName == fieldName)
			{
				foundFieldName = true;
				int returnLength = profiles[profileIndex].StringFields[i].data.Length;
				returnString = new string[returnLength];
				for(int k = 0; k < returnLength; k++)
				{
					returnString[k] = profiles[profileIndex].StringFields[i].data[k];
				}
				break;
			}
		}
		if(!foundFieldName)
		{
			Debug.LogWarning("ERROR: no match found for StringFields: " + fieldName + " in profileIndex: " + profileIndex);
		}
		
		return returnString;
	}//end method - getDataString
	
	//sets external data to profile data
	public bool setActiveProfile(int profileIndex)
	{
		// Only indices from 0 to profileCount-1 are accepted. Anything else leaves the active
		// index unchanged.
		if(profileIndex < profileCount && profileIndex >= 0)
		{
			activeProfileIndex = profileIndex;
			return true;
		}
		else
		{
			Debug.LogWarning("ERROR: setActiveProfile of index: " + profileIndex + " is out of profileCount range");
			return false;
		}
	}//end method - setActiveProfile
	
	public void setDataName(int profileIndex, string profileName)
	{
		profiles[profileIndex].name = profileName;
	}//end method - setDataName
	
	public void setDataDifficulty(int profileIndex, OBLEVIOProfileFieldDifficulty profileDifficulty)
	{
		profiles[profileIndex].difficulty = profileDifficulty;
	}//end method - setDataDifficulty
	
	/// <summary>
	/// Single-element setters check the field name but not dataIndex, so dataIndex must lie within
	/// that field's data length.
	/// </summary>
	public bool setDataBool(int profileIndex, string fieldName, int dataIndex, bool singleData)
	{
		for(int i = 0; i < profiles[profileIndex].BoolFields.Length; i++)
		{
			if(profiles[profileIndex].BoolFields[i].fieldName == fieldName)
			{
				profiles[profileIndex].BoolFields[i].data[dataIndex] = singleData;
				return true;
			}
		}
		Debug.LogWarning("ERROR: could not find profile Bool field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataBool - single command
	public bool setDataBool(int profileIndex, string fieldName, bool[] multData)
	{
		for(int i = 0; i < profiles[profileIndex].BoolFields.Length; i++)
		{
			if(profiles[profileIndex].BoolFields[i].fieldName == fieldName)
			{
				// Length is checked against the template field at the same position i, which
				// relies on profile fields keeping template order. The caller's array is stored
				// as-is, not copied.
				if(multData.Length == profileTemplate.BoolFields[i].data.Length)
				{
					profiles[profileIndex].BoolFields[i].data = multData;
					return true;
				}
				else
				{
					Debug.LogWarning("ERROR: bool field data length does not match profileTemplate field length, fieldName: " + fieldName +
						             ", profileIndex: " + profileIndex + ".  Looking for length of: " + profileTemplate.BoolFields[i].data.Length +
						             ", found length of: " + multData.Length);
					return false;
				}
			}
		}
		Debug.LogWarning("ERROR: could not find profile Bool field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataBool - mult command
	
	public bool setDataInt(int profileIndex, string fieldName, int dataIndex, int singleData)
	{
		for(int i = 0; i < profiles[profileIndex].IntFields.Length; i++)
		{
			if(profiles[profileIndex].IntFields[i].fieldName == fieldName)
			{
				profiles[profileIndex].IntFields[i].data[dataIndex] = singleData;
				return true;
			}
		}
		Debug.LogWarning("ERROR: could not find profile Int field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataInt - single command
	
	public bool setDataInt(int profileIndex, string fieldName, int[] multData)
	{
		for(int i = 0; i < profiles[profileIndex].IntFields.Length; i++)
		{
			if(profiles[profileIndex].IntFields[i].fieldName == fieldName)
			{
				if(multData.Length == profileTemplate.IntFields[i].data.Length)
				{
					profiles[profileIndex].IntFields[i].data = multData;
					return true;
				}
				else
				{
					Debug.LogWarning("ERROR: int field data length does not match profileTemplate field length, fieldName: " + fieldName +
						             ", profileIndex: " + profileIndex + ".  Looking for length of: " + profileTemplate.IntFields[i].data.Length +
						             ", found length of: " + multData.Length);
					return false;
				}
			}
		}
		Debug.LogWarning("ERROR: could not find profile Int field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataInt - mult command
	
	public bool setDataFloat(int profileIndex, string fieldName, int dataIndex, float singleData)
	{
		for(int i = 0; i < profiles[profileIndex].FloatFields.Length; i++)
		{
			if(profiles[profileIndex].FloatFields[i].fieldName == fieldName)
			{
				profiles[profileIndex].FloatFields[i].data[dataIndex] = singleData;
				return true;
			}
		}
		Debug.LogWarning("ERROR: could not find profile Float field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataFloat - single command
	
	public bool setDataFloat(int profileIndex, string fieldName, float[] multData)
	{
		for(int i = 0; i < profiles[profileIndex].FloatFields.Length; i++)
		{
			if(profiles[profileIndex].FloatFields[i].fieldName == fieldName)
			{
				if(multData.Length == profileTemplate.FloatFields[i].data.Length)
				{
					profiles[profileIndex].FloatFields[i].data = multData;
					return true;
				}
				else
				{
					Debug.LogWarning("ERROR: float field data length does not match profileTemplate field length, fieldName: " + fieldName +
						             ", profileIndex: " + profileIndex + ".  Looking for length of: " + profileTemplate.FloatFields[i].data.Length +
						             ", found length of: " + multData.Length);
					return false;
				}
			}
		}
		Debug.LogWarning("ERROR: could not find profile Float field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataFloat - mult command
	
	public bool setDataString(int profileIndex, string fieldName, int dataIndex, string singleData)
	{
		for(int i = 0; i < profiles[profileIndex].StringFields.Length; i++)
		{
			if(profiles[profileIndex].StringFields[i].fieldName == fieldName)
			{
				profiles[profileIndex].StringFields[i].data[dataIndex] = singleData;
				return true;
			}
		}
		Debug.LogWarning("ERROR: could not find profile String field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataString - single command
	
	public bool setDataString(int profileIndex, string fieldName, string[] multData)
	{
		for(int i = 0; i < profiles[profileIndex].StringFields.Length; i++)
		{
			if(profiles[profileIndex].StringFields[i].fieldName == fieldName)
			{
				if(multData.Length == profileTemplate.StringFields[i].data.Length)
				{
					profiles[profileIndex].StringFields[i].data = multData;
					return true;
				}
				else
				{
					Debug.LogWarning("ERROR: string field data length does not match profileTemplate field length, fieldName: " + fieldName +
						             ", profileIndex: " + profileIndex + ".  Looking for length of: " + profileTemplate.StringFields[i].data.Length +
						             ", found length of: " + multData.Length);
					return false;
				}
			}
		}
		Debug.LogWarning("ERROR: could not find profile String field: " + fieldName + " in profileIndex: " + profileIndex);
		return false;
	}//end method - setDataString - mult command
	
	
	//path and filenames
	private string sActivePath = "/activeProfile.txt";
	/// <summary>
	/// Paths are joined onto Global.OBLEVIOPersistentDataPath. The profile index is placed between
	/// the prefix and ".txt", for example "/profile2.txt".
	/// </summary>
	private string sProfilePath = "/profile";
	private string sProfilePathBackup = "/backup/profilebackup";
	private string sProfileFileFormat = ".txt";
	private string backupDirectory = "/backup";

	public OBLEVIOProfile profileTemplate;
	private OBLEVIOProfile[] profiles;
	private int activeProfileIndex;
	private int profileCount;
	private bool isSaving;
	
	[HideInInspector]
	public JFGprofileDialogData profileDialogData;
}
