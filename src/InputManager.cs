/*
 * Samples the ControlFreak2 input layer once per call and caches the results in public fields for
 * other code to read. UpdateInput reads two movement axes and rescales them to a unit direction.
 * It then takes single-frame presses for attack, ki, teleport, block and screen tap, and held
 * states for block and charge. The control names come from DecryptStringFromBytesReferenceMethod
 * at call time. The fields keep their values between calls, so they describe the most recent
 * UpdateInput and go stale if it is not called every frame.
 */
using System;
using ControlFreak2;
using Obfuscator;
using UnityEngine;

public class InputManager
{
	/// <summary>
	/// Horizontal part of the move direction after normalization; together with moveY the vector is
	/// either zero or has length one, so it does not carry the raw stick amount.
	/// </summary>
	[HideInInspector]
	public float moveX;

	[HideInInspector]
	public float moveY;

	[HideInInspector]
	public bool attack;

	/// <summary>
	/// True on every frame the charge control is held, not only on the first one.
	/// </summary>
	[HideInInspector]
	public bool charge;

	/// <summary>
	/// True only on the frame its control goes down, while blockHold stays true for as long as its
	/// own control is held; the two are read from separately named controls.
	/// </summary>
	[HideInInspector]
	public bool blockPress;

	[HideInInspector]
	public bool blockHold;

	[HideInInspector]
	public bool ki;

	[HideInInspector]
	public bool teleport;

	[HideInInspector]
	public bool screenTab;

	public InputManager()
	{
	}

	public void UpdateInput()
	{
		// The axes are written into the fields here only as inputs for the vector built below,
		// which overwrites them before the method returns.
		this.moveX = ControlFreak2.CF2Input.GetAxis(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("72,2,41,65,55,9,218,16,178,154,105,74,96,188,176,93,108,133,24,173,127,84,124,160,106,24,75,56,238,69,138,97,173,19,241,215,25,173,168,219,252,131,26,87,243,217,90,103,139,147,164,82,21,235,78,251,212,140,63,164,77,252,95,127,172,72,11,165,127,4,244,43,4,244,166,102,201,184,112,140,181,206,127,182,54,85,183,156,0,16,63,89,125,216,21,2,77,222,31,190,70,101,137,83,109,246,179,100,95,222,32,198,167,85,0,56,163,130,25,73,217,238,44,37,0,195,140,177", true));
		this.moveY = ControlFreak2.CF2Input.GetAxis(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("123,238,114,224,191,214,103,71,189,224,103,141,153,4,57,228,52,83,232,63,212,114,210,45,105,255,150,63,18,150,31,56,42,242,206,228,27,181,59,19,155,28,58,220,66,89,32,178,73,132,234,190,95,166,225,222,77,101,215,79,208,185,199,166,219,118,156,11,41,191,128,11,125,34,0,36,80,109,114,147,236,182,101,188,63,135,95,64,156,147,91,173,193,68,217,240,103,111,114,48,203,145,216,163,180,171,106,3,65,181,162,51,236,127,216,41,175,95,221,195,185,153,62,124,250,163,44,185", true));
		Vector2 value = new Vector2(this.moveX, this.moveY);
		// Normalize scales any non-zero input to length one, so a partial tilt counts the same as
		// a full one: (0.3, 0.4) has length 0.5 and becomes (0.6, 0.8). A near-zero vector becomes
		// (0, 0) instead of being divided, so no input stays no input.
		value.Normalize();
		this.moveX = value.x;
		this.moveY = value.y;
		// GetButtonDown is true only on the frame the button goes down, so attack, ki, teleport,
		// blockPress and screenTab each fire once per press even while the button is held.
		this.attack = ControlFreak2.CF2Input.GetButtonDown(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("85,180,156,245,21,140,129,128,75,151,250,18,121,0,168,96,153,16,58,203,168,21,207,233,89,35,38,185,155,143,19,242,19,223,166,141,74,24,91,96,133,63,152,228,199,87,7,227,220,10,152,13,184,8,58,55,9,107,57,40,99,62,99,20,126,149,17,117,125,145,131,86,204,180,122,84,59,0,199,218,140,69,131,89,55,206,72,128,39,19,143,218,131,52,23,238,168,13,165,56,130,160,15,248,8,28,100,151,212,85,113,59,184,60,13,132,158,183,1,81,160,55,248,245,180,75,93,211", true));
		this.ki = ControlFreak2.CF2Input.GetButtonDown(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("28,99,163,93,173,15,242,4,247,104,47,187,133,114,32,40,124,226,14,182,171,236,100,33,135,175,244,37,4,27,67,96,140,14,155,134,119,184,67,103,17,230,8,236,51,96,197,47,73,29,210,90,119,71,68,57,108,55,77,61,116,201,114,3,175,104,184,9,141,151,102,0,13,117,53,143,140,59,60,60,2,124,161,218,51,247,101,150,28,50,22,142,61,252,12,169,37,99,38,25,107,244,204,53,125,194,179,52,233,13,205,196,172,222,105,79,101,195,95,202,228,121,148,168,84,231,155,245", true));
		this.teleport = ControlFreak2.CF2Input.GetButtonDown(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("141,137,33,2,72,203,85,25,76,27,79,188,48,254,97,95,222,153,118,11,214,217,91,229,38,214,83,116,136,124,203,61,248,24,140,10,14,200,187,218,207,174,190,144,110,150,2,112,114,134,176,239,27,254,252,240,244,235,196,171,40,153,182,230,6,31,250,94,179,253,150,67,85,212,102,37,147,247,32,51,95,181,54,138,205,208,43,5,244,167,60,66,167,172,184,61,114,255,118,22,126,61,8,171,240,139,79,48,54,52,255,33,119,176,89,38,241,252,164,152,86,85,164,208,237,233,1,109", true));
		this.blockPress = ControlFreak2.CF2Input.GetButtonDown(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("137,44,193,143,215,198,165,142,65,225,43,0,126,149,196,44,165,79,64,59,58,8,109,41,194,157,48,38,86,135,165,217,185,19,201,78,120,199,107,231,84,230,128,134,109,211,246,209,240,212,120,192,154,238,180,101,219,48,186,93,164,140,144,3,213,223,204,225,211,201,128,70,78,229,255,138,27,48,148,202,90,186,151,87,74,12,244,5,22,246,241,239,155,17,95,121,53,94,169,242,241,65,75,246,23,223,151,179,238,211,96,235,182,241,79,110,32,226,163,116,155,14,41,82,225,167,20,78", true));
		// GetButton stays true on every frame the control is held, which gives blockHold and
		// charge their continuous meaning.
		this.blockHold = ControlFreak2.CF2Input.GetButton(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("54,189,184,70,49,112,68,98,240,166,188,1,224,94,41,106,31,158,83,152,97,80,174,168,255,13,141,75,189,229,160,181,200,198,204,58,117,174,127,70,90,138,78,124,210,163,12,172,206,58,104,219,136,227,246,112,187,165,213,12,78,188,78,60,192,71,92,49,184,66,65,212,152,139,16,216,244,186,119,197,172,186,76,190,253,151,97,207,111,27,6,197,225,76,195,200,25,2,80,14,17,208,58,36,252,250,28,17,195,81,5,125,71,57,35,125,2,129,31,81,179,246,194,15,116,161,229,129", true));
		this.charge = ControlFreak2.CF2Input.GetButton(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("139,210,19,196,2,155,145,103,113,119,19,202,150,148,171,95,98,220,101,183,135,66,216,71,223,26,209,35,189,173,80,123,183,119,18,57,237,144,127,202,15,79,219,151,158,239,222,168,6,145,146,157,170,11,20,180,131,236,145,86,213,201,44,4,147,9,36,216,86,112,79,73,27,147,129,50,184,190,69,181,244,208,0,43,96,113,186,146,254,233,22,231,54,243,247,219,48,124,208,75,137,1,90,126,46,233,180,203,2,48,149,95,38,167,250,237,52,219,245,16,16,13,28,137,169,173,48,226", true));
		this.screenTab = ControlFreak2.CF2Input.GetButtonDown(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("109,201,17,80,222,183,61,246,78,191,157,205,174,92,167,161,75,115,225,99,250,202,31,16,191,144,113,245,71,205,188,64,55,145,252,146,140,195,81,178,184,201,179,97,62,132,99,50,253,41,112,78,69,198,54,4,196,166,97,75,15,26,91,223,47,234,238,145,178,151,254,65,224,79,35,149,14,75,148,54,143,73,64,217,7,42,144,121,23,57,121,132,159,136,228,132,172,7,187,145,78,211,167,114,58,48,47,99,172,63,216,189,103,134,110,117,95,46,47,91,61,18,106,185,216,185,188,47", true));
	}
}
