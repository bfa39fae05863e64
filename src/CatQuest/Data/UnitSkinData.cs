using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace CatQuest.Data
{
    public abstract class UnitSkinData : ScriptableObject
    {
    }

    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Basic)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
    public sealed class UnitSkinData_Basic : UnitSkinData
    {
        public Sprite bodyFront;
        public Sprite bodyBack;
        public Sprite tailFront;
        public Sprite tailBack;
        public Sprite shockwave;
        public Sprite shadow;
    }
    
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Dragon)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
    public sealed class UnitSkinData_Dragon : UnitSkinData
    {
        public Sprite backLowerArm;
        public Sprite backLowerArmBack;
        public Sprite backLowerLeg;
        public Sprite backLowerLegBack;
        public Sprite backUpperArm;
        public Sprite backUpperArmBack;
        public Sprite backUpperLeg;
        public Sprite backUpperLegBack;
        public Sprite backWing;
        public Sprite backWing2;
        public Sprite backWing2Back;
        public Sprite backWing3;
        public Sprite backWing3Back;
        public Sprite backWing4;
        public Sprite backWing4Back;
        public Sprite backWing5;
        public Sprite backWing5Back;
        public Sprite backWingBack;
        public Sprite body;
        public Sprite bodyBack;
        public Sprite frontLowerArm;
        public Sprite frontLowerArmBack;
        public Sprite frontLowerLeg;
        public Sprite frontLowerLegBack;
        public Sprite frontUpperArm;
        public Sprite frontUpperArmBack;
        public Sprite frontUpperLeg;
        public Sprite frontUpperLegBack;
        public Sprite frontWing;
        public Sprite frontWing2;
        public Sprite frontWing2Back;
        public Sprite frontWing3;
        public Sprite frontWing3Back;
        public Sprite frontWing4;
        public Sprite frontWing4Back;
        public Sprite frontWing5;
        public Sprite frontWing5Back;
        public Sprite frontWingBack;
        public Sprite head;
        public Sprite headBack;
        public Sprite vfxSlash1;
        public Sprite vfxSlash2;
        public Sprite vfxSlash3;
        public Sprite vfxSlash4;
        public Sprite weapon;
        public Sprite weapon2;
        public Sprite weaponBack;
        public Sprite weaponBack2;
        public Sprite shadow;

		#if UNITY_EDITOR
        private void Reset()
        {
            foreach (var sprite in Resources.LoadAll<Sprite>(C.IMAGES_DIR + "Units/Monsters/Dragon/"))
            {
                switch (sprite.name)
                {
                    case "Green_backlowerarm_idle3_0":
                        backLowerArm = sprite;
                        break;
                    case "Green_backlowerarmback_idle3_0":
                        backLowerArmBack = sprite;
                        break;
                    case "Green_backlowerleg_idle3_0":
                        backLowerLeg = sprite;
                        break;
                    case "Green_backlowerlegback_idle3_0":
                        backLowerLegBack = sprite;
                        break;
                    case "Green_backupperarm_idle3_0":
                        backUpperArm = sprite;
                        break;
                    case "Green_backupperarmback_idle3_0":
                        backUpperArmBack = sprite;
                        break;
                    case "Green_backupperleg_idle3_0":
                        backUpperLeg = sprite;
                        break;
                    case "Green_backupperlegback_idle3_0":
                        backUpperLegBack = sprite;
                        break;
                    case "Green_backwing_idle3_0":
                        backWing = sprite;
                        break;
                    case "Green_backwing2_idle3_0":
                        backWing2 = sprite;
                        break;
                    case "Green_backwing2back_idle3_0":
                        backWing2Back = sprite;
                        break;
                    case "Green_backwing3_idle3_0":
                        backWing3 = sprite;
                        break;
                    case "Green_backwing3back_idle3_0":
                        backWing3Back = sprite;
                        break;
                    case "Green_backwing4_idle3_0":
                        backWing4 = sprite;
                        break;
                    case "Green_backwing4back_idle3_0":
                        backWing4Back = sprite;
                        break;
                    case "Green_backwing5_idle3_0":
                        backWing5 = sprite;
                        break;
                    case "Green_backwing5back_idle3_0":
                        backWing5Back = sprite;
                        break;
                    case "Green_backwingback_idle3_0":
                        backWingBack = sprite;
                        break;
                    case "Green_body_idle3_0":
                        body = sprite;
                        break;
                    case "Green_bodyback_idle3_0":
                        bodyBack = sprite;
                        break;
                    case "Green_frontlowerarm_idle3_0":
                        frontLowerArm = sprite;
                        break;
                    case "Green_frontlowerarmback_idle3_0":
                        frontLowerArmBack = sprite;
                        break;
                    case "Green_frontlowerleg_idle3_0":
                        frontLowerLeg = sprite;
                        break;
                    case "Green_frontlowerlegback_idle3_0":
                        frontLowerLegBack = sprite;
                        break;
                    case "Green_frontupperarm_idle3_0":
                        frontUpperArm = sprite;
                        break;
                    case "Green_frontupperarmback_idle3_0":
                        frontUpperArmBack = sprite;
                        break;
                    case "Green_frontupperleg_idle3_0":
                        frontUpperLeg = sprite;
                        break;
                    case "Green_frontupperlegback_idle3_0":
                        frontUpperLegBack = sprite;
                        break;
                    case "Green_frontwing_idle3_0":
                        frontWing = sprite;
                        break;
                    case "Green_frontwing2_idle3_0":
                        frontWing2 = sprite;
                        break;
                    case "Green_frontwing2back_idle3_0":
                        frontWing2Back = sprite;
                        break;
                    case "Green_frontwing3_idle3_0":
                        frontWing3 = sprite;
                        break;
                    case "Green_frontwing3back_idle3_0":
                        frontWing3Back = sprite;
                        break;
                    case "Green_frontwing4_idle3_0":
                        frontWing4 = sprite;
                        break;
                    case "Green_frontwing4back_idle3_0":
                        frontWing4Back = sprite;
                        break;
                    case "Green_frontwing5_idle3_0":
                        frontWing5 = sprite;
                        break;
                    case "Green_frontwing5back_idle3_0":
                        frontWing5Back = sprite;
                        break;
                    case "Green_frontwingback_idle3_0":
                        frontWingBack = sprite;
                        break;
                    case "Green_head_idle3_0":
                        head = sprite;
                        break;
                    case "Green_headback_idle3_0":
                        headBack = sprite;
                        break;
                    case "Green_vfxslash1_idle3_0":
                        vfxSlash1 = sprite;
                        break;
                    case "Green_vfxslash2_idle3_0":
                        vfxSlash2 = sprite;
                        break;
                    case "Green_vfxslash3_idle3_0":
                        vfxSlash3 = sprite;
                        break;
                    case "Green_vfxslash4_idle3_0":
                        vfxSlash4 = sprite;
                        break;
                    case "Green_weapon_idle3_0":
                        weapon = sprite;
                        break;
                    case "Green_weapon2_idle3_0":
                        weapon2 = sprite;
                        break;
                    case "Green_weaponback_idle3_0":
                        weaponBack = sprite;
                        break;
                    case "Green_weaponback2_idle3_0":
                        weaponBack2 = sprite;
                        break;
                }
            }

            shadow = Resources.Load<Sprite>(C.IMAGES_DIR + "Units/_Common/shadow_blob");
        }
		#endif
	}

    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Humanoid)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
    public sealed class UnitSkinData_Humanoid : UnitSkinData
    {
        public Sprite headFront;
        public Sprite headBack;
        public Sprite eyes;
        public Sprite eyesClosed;
        public Sprite mouth;
        public Sprite bodyFront;
        public Sprite bodyBack;
        public Sprite upperArmFront;
        public Sprite lowerArmFront;
        public Sprite upperArmBack;
        public Sprite lowerArmBack;
        public Sprite legs1;
        public Sprite legs2;
        public Sprite legs3;
        public Sprite legs4;
        public Sprite hair1;
        public Sprite hair2;
        public Sprite hair3;
        public Sprite hair4;
        public Sprite earLeftFront;
        public Sprite earRightFront;
        public Sprite earLeftBack;
        public Sprite earRightBack;
        public Sprite headgearFront;
        public Sprite headgearBack;
        public Sprite weapon;
        public Sprite weaponBack;
        public Sprite weaponHand;
        public Sprite weaponHandBack;
        public Sprite shadow;
        public Sprite weaponLong;
        public Sprite weaponBackLong;
        public Sprite weaponHandLong;

#if UNITY_EDITOR
        private void Reset()
        {
            foreach (var sprite in Resources.LoadAll<Sprite>(C.IMAGES_DIR + "Units/Monsters/Aelius"))
            {
                switch (sprite.name)
                {
                    case "MElfbody14_1":
                    case "MElfbody_1":
                        bodyFront = sprite;
                        break;
                    case "MElfbodyBack14_1":
                        bodyBack = sprite;
                        break;
                    case "MElfheadBack14_1":
                        headBack = sprite;
                        break;
                    case "MElfhead14_1":
                        headFront = sprite;
                        break;
                    case "MElfEar14_1":
                        earLeftFront = sprite;
                        break;
                    case "MElfEarRight14_1":
                        earRightFront = sprite;
                        break;
                    case "MElfEarRightBack14_1":
                        earRightBack = sprite;
                        break;
                    case "MElfEarBack14_1":
                        earLeftBack = sprite;
                        break;
                    case "Melfarm14_1":
                        upperArmFront = sprite;
                        break;
                    case "Melfarmback14_1":
                        upperArmBack = sprite;
                        break;
                    case "Melfhand14_1":
                        lowerArmFront = sprite;
                        break;
                    case "MElfHandBack14_1":
                        lowerArmBack = sprite;
                        break;
                    case "MElfeye14_1":
                    case "MElfeye_1":
                        eyes = sprite;
                        break;
                    case "MElfEyelidsclosed14_1":
                        eyesClosed = sprite;
                        break;
                    case "MElfmouth14_1":
                        mouth = sprite;
                        break;
                    case "MElfhair1_14_1":
                        hair1 = sprite;
                        break;
                    case "MElfhair2_14_1":
                        hair2 = sprite;
                        break;
                    case "MElfhair3_14_1":
                        hair3 = sprite;
                        break;
                    case "MElfhair4_14_1":
                        hair4 = sprite;
                        break;
                    case "MElflegs1_14_1":
                        legs1 = sprite;
                        break;
                    case "MElflegs2_14_1":
                        legs2 = sprite;
                        break;
                    case "MElflegs3_14_1":
                        legs3 = sprite;
                        break;
                    case "MElflegs4_14_1":
                        legs4 = sprite;
                        break;
                }
            }

            shadow = Resources.Load<Sprite>(C.IMAGES_DIR + "Units/_Common/shadow_blob");
        }
#endif
    }

    
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Aelius)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
    public sealed class UnitSkinData_Aelius : UnitSkinData
    {
        public Sprite body;
        public Sprite eye;
    }

    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Shooter)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
    public sealed class UnitSkinData_Shooter : UnitSkinData
    {
        public Sprite body;
        public Sprite glow1;
        public Sprite glow2;
        public Sprite glow3;
        public Sprite glow4;
        public Sprite glow4b;
        public Sprite outerGlow;
        public Sprite shadow;
    }

	[System.Serializable]
	[CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Flying)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
	public sealed class UnitSkinData_Flying : UnitSkinData
	{
		public Sprite bodyFront;
		public Sprite bodyBack;
		public Sprite leftWingFront;
		public Sprite leftWingFront2;
		public Sprite leftWingFront3;
		public Sprite leftWingFront4;
		public Sprite rightWingFront;
		public Sprite rightWingFront2;
		public Sprite rightWingFront3;
		public Sprite rightWingFront4;
		public Sprite leftWingBack;
		public Sprite leftWingBack2;
		public Sprite leftWingBack3;
		public Sprite leftWingBack4;
		public Sprite rightWingBack;
		public Sprite rightWingBack2;
		public Sprite rightWingBack3;
		public Sprite rightWingBack4;
		public Sprite shadow;
		public Sprite wave;

#if UNITY_EDITOR
		private void Reset()
        {
			foreach (var sprite in Resources.LoadAll<Sprite>(C.IMAGES_DIR + "Units/Monsters/Flying Fish"))
            {
				switch (sprite.name)
                {
					case "Flyingfish_body":
						bodyFront = sprite;
						break;
					case "Flyingfish_bodyback":
						bodyBack = sprite;
						break;
					case "Flyingfish_leftwingside":
						leftWingFront = sprite;
						break;
					case "Flyingfish_leftwingside2":
						leftWingFront2 = sprite;
						break;
					case "Flyingfish_leftwingside3":
						leftWingFront3 = sprite;
						break;
					case "Flyingfish_leftwingside4":
						leftWingFront4 = sprite;
						break;
					case "Flyingfish_rightwingside":
						rightWingFront = sprite;
						break;
					case "Flyingfish_rightwingside2":
						rightWingFront2 = sprite;
						break;
					case "Flyingfish_rightwingside3":
						rightWingFront3 = sprite;
						break;
					case "Flyingfish_rightwingside4":
						rightWingFront4 = sprite;
						break;
					case "Flyingfish_leftwingsideback":
						leftWingBack = sprite;
						break;
					case "Flyingfish_leftwingsideback2":
						leftWingBack2 = sprite;
						break;
					case "Flyingfish_leftwingsideback3":
						leftWingBack3 = sprite;
						break;
					case "Flyingfish_leftwingsideback4":
						leftWingBack4 = sprite;
						break;
					case "Flyingfish_rightwingsideback":
						rightWingBack = sprite;
						break;
					case "Flyingfish_rightwingsideback2":
						rightWingBack2 = sprite;
						break;
					case "Flyingfish_rightwingsideback3":
						rightWingBack3 = sprite;
						break;
					case "Flyingfish_rightwingsideback4":
						rightWingBack4 = sprite;
						break;
				}
            }

			shadow = Resources.Load<Sprite>(C.IMAGES_DIR + "Units/_Common/shadow_blob");
			wave = Resources.Load<Sprite>(C.IMAGES_DIR + "Units/Monsters/Titan Fish/ripple (2)");
		}
#endif
	}

	[System.Serializable]
	[CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Skin (Water)", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Skins/NewUnitSkin")]
	public sealed class UnitSkinData_Water : UnitSkinData
    {
		public Sprite bodyFrontTop;
		public Sprite bodyFrontBottom;
		public Sprite bodyBackTop;
		public Sprite bodyBackBottom;
		public Sprite ripple1;
		public Sprite ripple2;
#if UNITY_EDITOR
		private void Reset()
		{
			foreach (var sprite in Resources.LoadAll<Sprite>(C.IMAGES_DIR + "Units/Monsters/Titan Fish/"))
			{
				switch (sprite.name)
				{
					case "bodyback (2)_4":
						bodyBackBottom = sprite;
						break;
					case "bodyback (2)_2":
						bodyBackTop = sprite;
						break;
					case "bodyback (2)_3":
						bodyFrontBottom = sprite;
						break;
					case "bodyback (2)_5":
						bodyFrontTop = sprite;
						break;
					case "ripple (2)":
						ripple1 = sprite;
						break;
					case "ripple (2)_1":
						ripple2 = sprite;
						break;
				}
			}
		}
#endif
	}

}
