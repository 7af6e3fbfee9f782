// Stand-in for Adventure Creator's characters, hotspots, sounds and player input (AC namespace): components
// holding the state their callers read and set; nothing moves, is drawn or is heard.
using UnityEngine;

namespace AC
{
	public class Char : MonoBehaviour
	{
		static readonly string[] directions = { "D", "L", "R", "U", "DL", "DR", "UL", "UR" };

		public float walkSpeedScale = 2f;
		public float runSpeedScale = 6f;
		/// <summary>The way the sprite faces: D, L, R, U, DL, DR, UL or UR.</summary>
		public string spriteDirection = "D";

		public void Teleport(Vector3 position) { transform.position = position; }

		/// <summary>The index of spriteDirection in D, L, R, U, DL, DR, UL, UR.</summary>
		public int GetSpriteDirectionInt() { return Mathf.Max(0, System.Array.IndexOf(directions, spriteDirection)); }
	}

	public class Player : Char { }

	public class NPC : Char
	{
		public bool moveOutOfPlayersWay;
	}

	public class Hotspot : MonoBehaviour
	{
		bool isOn = true;

		public bool IsOn() { return isOn; }
		public void TurnOn() { isOn = true; }
		public void TurnOff() { isOn = false; }
	}

	[RequireComponent(typeof(AudioSource))]
	public class Sound : MonoBehaviour
	{
		public void Play() { GetComponent<AudioSource>().Play(); }
	}

	[RequireComponent(typeof(AudioSource))]
	public class Music : MonoBehaviour
	{
		public float volume = 1f;

		public void SetVolume(float newVolume)
		{
			volume = newVolume;
			GetComponent<AudioSource>().volume = newVolume;
		}
	}

	public class PlayerInput : MonoBehaviour
	{
		public Conversation activeConversation;

		/// <summary>The host's input (UnityEngine.Input) for the named button.</summary>
		public bool InputGetButtonDown(string axis) { return Input.GetButtonDown(axis); }
	}
}
