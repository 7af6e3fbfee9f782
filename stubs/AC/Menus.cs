// Stand-in for Adventure Creator's menus (AC namespace): named menus that the host adds to PlayerMenus.menus,
// each turned on or off (showing or hiding its canvas, if it has one) and holding named elements; buttons shift
// the inventory box or dialogue list they are linked to. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public enum AppearType { Manual, DuringGameplay }
	public enum AC_ShiftInventory { ShiftPrevious, ShiftNext }
	public enum MouseState { Normal, SingleClick }

	public class PlayerMenus
	{
		public static readonly List<Menu> menus = new List<Menu>();

		public static Menu GetMenuWithName(string menuName)
		{
			Menu menu = menus.Find(m => m.title == menuName);
			if (menu == null) Debug.LogWarning("Couldn't find menu with the name '" + menuName + "'");
			return menu;
		}

		public static MenuElement GetElementWithName(string menuName, string menuElementName)
		{
			Menu menu = GetMenuWithName(menuName);
			return menu != null ? menu.GetElementWithName(menuElementName) : null;
		}
	}

	public class Menu
	{
		public string title;
		public AppearType appearType = AppearType.Manual;
		public bool isLocked;
		public Canvas canvas;
		public List<MenuElement> elements = new List<MenuElement>();
		bool isOn;

		public Menu(string title, params MenuElement[] elements)
		{
			this.title = title;
			this.elements.AddRange(elements);
		}

		public MenuElement GetElementWithName(string menuElementName) { return elements.Find(e => e.title == menuElementName); }

		public bool IsOn() { return isOn; }

		/// <summary>A locked menu stays off.</summary>
		public bool TurnOn(bool doFade = true)
		{
			if (isLocked) return false;
			SetOn(true);
			return true;
		}

		public bool TurnOff(bool doFade = true)
		{
			SetOn(false);
			return true;
		}

		public void ForceOff(bool resetPosition = false) { SetOn(false); }

		void SetOn(bool on)
		{
			isOn = on;
			if (canvas != null) canvas.gameObject.SetActive(on);
		}
	}

	public class MenuElement
	{
		public string title;
		public bool isVisible = true;

		public MenuElement(string title) { this.title = title; }

		public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

		public virtual void Shift(AC_ShiftInventory shiftType, int amount) { }
	}

	public class MenuButton : MenuElement
	{
		public string inventoryBoxTitle = "";
		public AC_ShiftInventory shiftInventory = AC_ShiftInventory.ShiftNext;
		public int shiftAmount = 1;

		public MenuButton(string title) : base(title) { }

		/// <summary>Shifts the element of the menu named inventoryBoxTitle by shiftAmount.</summary>
		public void ProcessClick(Menu menu, int slot, MouseState mouseState)
		{
			MenuElement linked = menu.GetElementWithName(inventoryBoxTitle);
			if (linked != null) linked.Shift(shiftInventory, shiftAmount);
		}
	}

	/// <summary>A list shown numSlots at a time from offset, which stays between 0 and the last full page.</summary>
	public abstract class MenuScrollList : MenuElement
	{
		public int numSlots = 4;
		public int offset;

		protected MenuScrollList(string title) : base(title) { }

		protected abstract int ItemCount { get; }

		public override void Shift(AC_ShiftInventory shiftType, int amount)
		{
			offset += shiftType == AC_ShiftInventory.ShiftNext ? amount : -amount;
			offset = Mathf.Clamp(offset, 0, Mathf.Max(0, ItemCount - numSlots));
		}
	}

	/// <summary>Shows the items of the player's inventory.</summary>
	public class MenuInventoryBox : MenuScrollList
	{
		public MenuInventoryBox(string title) : base(title) { }
		protected override int ItemCount { get { return KickStarter.runtimeInventory.localItems.Count; } }
	}

	/// <summary>Shows the available options of the active conversation.</summary>
	public class MenuDialogList : MenuScrollList
	{
		public MenuDialogList(string title) : base(title) { }

		protected override int ItemCount
		{
			get
			{
				Conversation conversation = KickStarter.playerInput.activeConversation;
				return conversation != null ? conversation.options.FindAll(o => o.isOn).Count : 0;
			}
		}
	}
}
