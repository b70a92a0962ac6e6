// The start: small UI pieces shared by HUDs and pop-ups (counters, map, store categories, omnitrix).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class Widgets
	{
		public static UICoinsController Coins(string name, GameObject parent) { return Counter<UICoinsController>(name, parent); }

		public static UIHardCoinsController HardCoins(string name, GameObject parent) { return Counter<UIHardCoinsController>(name, parent); }

		public static UILivesController Lives(string name, GameObject parent) { return Counter<UILivesController>(name, parent); }

		/// <summary>
		/// A counter (coins, hard coins, lives) with the text it writes its value to.
		/// </summary>
		static T Counter<T>(string name, GameObject parent) where T : UICoinsController
		{
			T counter = Comp<T>(name, parent);
			counter.ValueText = Label(name + "Text", counter.gameObject);
			return counter;
		}

		/// <summary>
		/// One category per kind of store item, each with its item template.
		/// </summary>
		public static List<UIStoreCategoryController> StoreCategories(GameObject parent)
		{
			List<UIStoreCategoryController> categories = new List<UIStoreCategoryController>();
			foreach (StoreItemType type in new[] { StoreItemType.SoftCoins, StoreItemType.HardCoins, StoreItemType.Lives, StoreItemType.Booster, StoreItemType.Other })
			{
				UIStoreCategoryController category = Comp<UIStoreCategoryController>(type + "Category", parent);
				category.ItemType = (int)type;
				category.ItemsContainer = Go("Items", category.gameObject).transform;
				category.ItemTemplate = StoreItem(type + "Item", category.gameObject);
				categories.Add(category);
			}
			return categories;
		}

		/// <summary>
		/// The pictures of store items, by the item's image index: coins, gems, lives, boosters, items.
		/// </summary>
		public static List<Sprite> StoreSprites()
		{
			List<Sprite> sprites = new List<Sprite>();
			foreach (string name in new[] { "Coins", "Gems", "Lives", "Boosters", "Items" })
			{
				sprites.Add(new Sprite { name = name });
			}
			return sprites;
		}

		public static UIHUDMapController Map(GameObject go)
		{
			UIHUDMapController map = go.AddComponent<UIHUDMapController>();
			map.BodyContainer = Comp<RectTransform>("MapBody", go, false);
			map.MapContainer = Go("MapContainer", map.BodyContainer.gameObject).transform;
			return map;
		}

		/// <summary>
		/// The three team slots, the omnitrix and the hard coins of a team window.
		/// </summary>
		public static void Team(UITeamConfigController window, GameObject go)
		{
			window.Team = new List<UIHUDTeamMember>();
			for (int i = 0; i < 3; i++)
			{
				UIHUDTeamMember member = Comp<RectTransform>("TeamMember" + i, go).gameObject.AddComponent<UIHUDTeamMember>();
				member.TeamMemberIndex = i;
				member.Avatar = Avatar(member.gameObject);
				window.Team.Add(member);
			}
			window.OmnitrixController = OmnitrixAvatar(go);
			window.HardCoinsController = HardCoins("HardCoins", go);
		}

		/// <summary>
		/// An alien's avatar: picture and experience bar.
		/// </summary>
		public static UIAlienAvatar Avatar(GameObject parent)
		{
			UIAlienAvatar avatar = Comp<UIAlienAvatar>("Avatar", parent);
			avatar.Avatar = Comp<Image>("Picture", avatar.gameObject);
			avatar.ExperienceBar = Comp<Image>("ExperienceBar", avatar.gameObject);
			avatar.ExperienceCompletedMark = Go("ExperienceCompleted", avatar.gameObject, false);
			return avatar;
		}

		/// <summary>
		/// An alien of the team selection's list, with its button.
		/// </summary>
		public static UIHUDAlien Alien(string id, GameObject parent)
		{
			UIHUDAlien alien = Comp<RectTransform>(id, parent).gameObject.AddComponent<UIHUDAlien>();
			alien.CharacterDataId = id;
			alien.Avatar = Avatar(alien.gameObject);
			alien.AlienButton = alien.gameObject.AddComponent<Button>();
			return alien;
		}

		/// <summary>
		/// The omnitrix of a team window, with its avatar.
		/// </summary>
		public static UIOmnitrixController OmnitrixAvatar(GameObject parent)
		{
			UIOmnitrixController omnitrix = Comp<UIOmnitrixController>("Omnitrix", parent);
			UIOmnitrixAvatar avatar = Comp<UIOmnitrixAvatar>("OmnitrixAvatar", omnitrix.gameObject);
			avatar.Avatar = Comp<Image>("Picture", avatar.gameObject);
			avatar.ExperienceBar = Comp<Image>("ExperienceBar", avatar.gameObject);
			avatar.ExperienceCompletedMark = Go("ExperienceCompleted", avatar.gameObject, false);
			omnitrix.OmnitrixAvatar = avatar;
			return omnitrix;
		}

		/// <summary>
		/// A store item: name, description, amount, price, image and owned mark.
		/// </summary>
		public static UIStoreItem StoreItem(string name, GameObject parent)
		{
			GameObject go = parent != null ? Go(name, parent) : new GameObject(name);
			UIStoreItem item = go.AddComponent<UIStoreItem>();
			item.NameText = Label("Name", go);
			item.DescriptionText = Label("Description", go);
			item.AmountText = Label("Amount", go);
			item.PriceText = Label("Price", go);
			item.ItemImage = Comp<Image>("Image", go);
			item.OwnedMark = Go("Owned", go, false);
			item.Sprites = StoreSprites();
			return item;
		}

		/// <summary>
		/// The omnitrix charge with its three transform options (left, down, right).
		/// </summary>
		public static UIHUDOmnitrixController Omnitrix(GameObject go)
		{
			UIHUDOmnitrixController omnitrix = go.AddComponent<UIHUDOmnitrixController>();
			omnitrix.FillImage = Comp<Image>("Fill", go);
			GameObject options = Go("TransformOptions", go);
			UIHUDTransformContainerController container = options.AddComponent<UIHUDTransformContainerController>();
			// The containers the charge shows and hides: the three options go in the full-charge one.
			container.BackgroundContainer = Comp<Animator>("Background", options);
			container.MidOptionsContainer = Comp<Animator>("MidOptions", options);
			container.AllOptionsContainer = Comp<Animator>("AllOptions", options);
			container.GlowContainer = Comp<Animator>("Glow", options);
			container.GlowContainerImage = container.GlowContainer.gameObject.AddComponent<Image>();
			container.TransformOptions = new List<UIHUDTransformController>();
			foreach (AlienSelectionPosition position in new[] { AlienSelectionPosition.Left, AlienSelectionPosition.Down, AlienSelectionPosition.Right })
			{
				UIHUDTransformController option = Comp<UIHUDTransformController>("Transform" + position, container.AllOptionsContainer.gameObject);
				option.AlienPosition = position;
				option.Arrow = Go("Arrow", option.gameObject, false);
				container.TransformOptions.Add(option);
			}
			GameObject skill = Go("Skill", options);
			UIHUDSkillsController skills = skill.AddComponent<UIHUDSkillsController>();
			skills.Container = Go("Container", skill, false);
			skills.SkillImageOn = Comp<Image>("On", skills.Container);
			skills.SkillImageOff = Comp<Image>("Off", skills.Container);
			container.AlienPowerController = skills;
			omnitrix.TransformOptionsController = container;
			return omnitrix;
		}

		/// <summary>
		/// The run HUD's icons of the boosters in use, one per booster id.
		/// </summary>
		public static UIBoosterController Boosters(GameObject go, IEnumerable<string> boosterIds)
		{
			UIBoosterController boosters = go.AddComponent<UIBoosterController>();
			boosters.BoosterIcons = new List<GameObject>();
			foreach (string id in boosterIds)
			{
				boosters.BoosterIcons.Add(Go(id, go, false));
			}
			return boosters;
		}
	}
}
