/*
 * Shows one character's health and mana bars, attack, magic and defense values, and preview
 * changes to those stats. Callers fill the fields through SetStats and SetStatChanges, which only
 * store values, and then call UpdateView. UpdateView tweens the collected graphics to the active
 * or inactive tint, redraws the base stats and then applies the changes. The max-HP multiplier
 * branch of that last step overwrites the health bar drawn just before it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;

public class CharacterStatsViewController : InventorySubViewController
{
	/// <summary>
	/// Odin calls UpdateView when this or any other tagged field is edited in the inspector;
	/// setting the fields from code does not trigger it.
	/// </summary>
	[OnValueChanged("UpdateView")]
	public int baseHealth;
	
	[OnValueChanged("UpdateView")]
	public int health;
	
	[OnValueChanged("UpdateView")]
	public int maxHealth;

	[OnValueChanged("UpdateView")]
	public int mana;
	
	[OnValueChanged("UpdateView")]
	public int maxMana;
	
	[OnValueChanged("UpdateView")]
	public int attack;

	[OnValueChanged("UpdateView")]
	public int magic;
	
	[OnValueChanged("UpdateView")]
	public int defense;
	
	[OnValueChanged("UpdateView")]
	public int attackChange;

	[OnValueChanged("UpdateView")]
	public int magicChange;
	
	[OnValueChanged("UpdateView")]
	public int defenseChange;
	
	[OnValueChanged("UpdateView")]
	public int healthChange;

	[OnValueChanged("UpdateView")]
	public int manaChange;
	
	[OnValueChanged("UpdateView")]
	public float maxHPMultiplier;

	[OnValueChanged("UpdateView")]
	public float maxHPMultiplierChange;

	[SerializeField]
	private StatBar healthBar;
	
	[SerializeField]
	private StatBar manaBar;

	[SerializeField]
	private StatIconText attackStat;

	[SerializeField]
	private StatIconText magicStat;

	[SerializeField]
	private StatIconText defenseStat;

	[SerializeField]
	private ChangeText healthChangeText;

	[SerializeField]
	private ChangeText manaChangeText;

	[SerializeField]
	private ChangeText attackChangeText;

	[SerializeField]
	private ChangeText magicChangeText;

	[SerializeField]
	private ChangeText defenseChangeText;

	public bool isActive;

	[SerializeField]
	private Color currentColor;

	/// <summary>
	/// These graphics are tinted by the active-color tween. Awake appends the graphics of the bars
	/// and stat icons, including inactive ones, and then removes any that belong to the change
	/// texts so their sign colors are kept.
	/// </summary>
	[SerializeField]
	private List<Graphic> graphics = new List<Graphic>();

	private void Awake()
	{
		graphics.AddRange(healthBar.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(manaBar.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(attackStat.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(magicStat.GetComponentsInChildren<Graphic>(true));
		graphics.AddRange(defenseStat.GetComponentsInChildren<Graphic>(true));
		var changeTextGraphics = new List<Graphic>();
		changeTextGraphics.AddRange(healthChangeText.GetComponentsInChildren<Graphic>(true));
		changeTextGraphics.AddRange(manaChangeText.GetComponentsInChildren<Graphic>(true));
		changeTextGraphics.AddRange(attackChangeText.GetComponentsInChildren<Graphic>(true));
		changeTextGraphics.AddRange(magicChangeText.GetComponentsInChildren<Graphic>(true));
		changeTextGraphics.AddRange(defenseChangeText.GetComponentsInChildren<Graphic>(true));

		foreach(var g in changeTextGraphics)
		{
			graphics.Remove(g);
		}
	}

	public void SetStats(int attack, int magic,int defense, int mana, int maxMana, int health, int baseHealth, int maxHealth, float maxHPMultiplier)
	{
		this.attack = attack;
		this.magic = magic;
		this.defense = defense;
		this.health = health;
		this.baseHealth = baseHealth;
		this.maxHealth = maxHealth;
		this.mana = mana;
		this.maxMana = maxMana;
		this.maxHPMultiplier = maxHPMultiplier;
	}
	
	public void SetStatChanges(int attack, int magic,int defense, int health, int mana, float maxHPMultiplier)
	{
		this.attackChange = attack;
		this.magicChange = magic;
		this.defenseChange = defense;
		this.healthChange = health;
		this.manaChange = mana;
		this.maxHPMultiplierChange = maxHPMultiplier;
	}
	
	public void UpdateView()
	{
		UpdateActiveColor();
		UpdateStats();
		UpdateStatChanges();
	}

	private void UpdateStats()
	{
		healthBar.SetValues(health, maxHealth);
		manaBar.SetValues(mana, maxMana);
		attackStat.SetText(attack.ToString());
		magicStat.SetText(magic.ToString());
		defenseStat.SetText(defense.ToString());
		healthBar.ClearText();
		healthBar.SetText(maxHealth.ToString());
		// Text, bar values and width follow the current stats; UpdateStatChanges replaces all
		// three right after when a positive multiplier change is set.
		healthBar.SetNormalizedWidth(maxHPMultiplier);
	}

	private void UpdateStatChanges()
	{
		attackChangeText.SetValue(attackChange);
		magicChangeText.SetValue(magicChange);
		defenseChangeText.SetValue(defenseChange);
		healthChangeText.SetValue(healthChange);
		manaChangeText.SetValue(manaChange);
		// Only a positive change is previewed; zero or a negative value leaves the bar as
		// UpdateStats drew it.
		if(maxHPMultiplierChange > 0)
		{
			// Splits maxHealth into baseHealth times the current multiplier plus a remainder, then
			// applies the new multiplier. With baseHealth 100, multiplier 1.0, maxHealth 120 and a
			// change of 0.5, the steps give 100, 50 and a remainder of 20. The bar then shows
			// health out of 70 at half width.
			var newMaxHPWithoutMult = Mathf.CeilToInt((float)baseHealth * maxHPMultiplier);

			var newHealthBaseWithoutMultiplier = Mathf.CeilToInt((float)baseHealth * maxHPMultiplierChange);
			var oldMaxHealthDif = maxHealth - newMaxHPWithoutMult;

			var changedMaxHealth = newHealthBaseWithoutMultiplier + oldMaxHealthDif;

			healthBar.SetValues(health,changedMaxHealth);
			healthBar.SetText(changedMaxHealth.ToString());
			healthBar.SetNormalizedWidth(maxHPMultiplierChange);
		}
	}

	private void UpdateActiveColor()
	{
		// The tween starts from the first graphic's color, so graphics must hold at least one
		// entry.
		currentColor = graphics[0].color;
		var newColor = isActive ? SingletonScriptableObject<InventoryConfig>.Instance.activeCharacterColor : SingletonScriptableObject<InventoryConfig>.Instance.inactiveCharacterColor;
		
		// SetUpdate(true) runs the tween on unscaled time, so it still advances when
		// Time.timeScale is zero. Each step copies currentColor to every collected graphic.
		DOTween.To(()=> currentColor, (color)=> currentColor = color, newColor, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).
		OnUpdate(()=>{
			foreach(var g in graphics)
			{
				g.color = currentColor;
			}
		}).SetUpdate(true);
	}

	/// <summary>
	/// Narrows the health bar to the given fraction; OnRangedWeaponHPReductionRemoved restores full
	/// width.
	/// </summary>
	public void OnRangedWeaponHPReduction(GameEntity entity, float percentage)
	{
		healthBar.SetNormalizedWidth(percentage);
	}

	public void OnRangedWeaponHPReductionRemoved(GameEntity entity)
	{
		healthBar.SetNormalizedWidth(1.0f);
	}
}
