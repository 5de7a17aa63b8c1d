/*
 * Serializable containers for a profile, holding a name, a difficulty and arrays of named fields;
 * each field pairs a name with an array of bool, int, float or string values.
 */
using UnityEngine;

[System.Serializable]
public class OBLEVIOProfileFieldBool {
	public string fieldName;
	public bool[] data;
}

[System.Serializable]
public class OBLEVIOProfileFieldInt {
	public string fieldName;
	public int[] data;
}

[System.Serializable]
public class OBLEVIOProfileFieldFloat {
	public string fieldName;
	public float[] data;
}

[System.Serializable]
public class OBLEVIOProfileFieldString {
	public string fieldName;
	public string[] data;
}

[System.Serializable]
public class OBLEVIOProfile  {
	public string name;
	public OBLEVIOProfileFieldDifficulty difficulty;
	public OBLEVIOProfileFieldBool[] BoolFields;
	public OBLEVIOProfileFieldInt[] IntFields;
	public OBLEVIOProfileFieldFloat[] FloatFields;
	public OBLEVIOProfileFieldString[] StringFields;
}
