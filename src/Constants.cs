/*
 * Groups the game's fixed tuning values and string keys into nested static classes, so each value
 * is read by its path, such as Constants.Pitch.c_Lenght. Every member is a const, which C# copies
 * into each calling site at compile time, so changing one needs every assembly that reads it
 * rebuilt. Nothing here holds state or runs code.
 */
using UnityEngine;

public static class Constants
{
	public const int c_AppVersion = 19;

	/// <summary>
	/// Plain string keys grouped by area; only the string text exists at runtime, so renaming a
	/// constant is harmless while editing its text changes the key itself.
	/// </summary>
	public static class ABTests
	{
		public static class GameModes
		{
			public const string c_WithTournament60s = "With_AB_Tournament60s";
			public const string c_FiveStreakNoLose = "With_AB_5StreakNoLose";
			public const string c_OnboardingOnControl = "With_AB_OnboardingOnControl";
		}

		public static class Gameplay
		{
            public const string c_SpeedUpOnGround = "With_AB_SpeedUpOnGround";
            public const string c_CollisionForgiving = "With_AB_CollisionForgiving";
            public const string c_AllySpawnCloser = "With_AB_AllySpawnCloser";
		}

		public static class Monetization
		{
			public const string c_NoAdsFirstGames = "With_NoAdsFirstGames";
		}

		public static class Shop
		{
			public const string c_RandomBallAndPitch = "With_AB_RandomBallAndPitch";
		}

		public static class UI
		{
			public const string c_DiamondRushBtnReskin = "With_AB_DiamondRushBtnReskin";
		}

		public static class Versions
		{
			public const string c_ControlV8 = "With_Control_V8";
		}

        public static class DalmevanVideo
        {
            public const string c_With_AB_DalmevanVideo = "With_AB_DalmevanVideo";
        }
	}

	/// <summary>
	/// Timing and distance tuning grouped under names matching BState members; each Min and Max
	/// pair here has Min below Max, for example the DefendTouchDown ball offset of 50 to 70.
	/// </summary>
	public static class BehaviourState
	{
		public static class BumpNearestToBall
		{
			public const float c_UpdateDelay = .2f;
		}

		public static class DefendBallHolder
		{
            public const float c_ProtectionRadiusMin = 10;
            public const float c_ProtectionRadiusMax = 30;
            public const float c_ProtectionForward = 25;
		}
        
		public static class DefendTouchDown
		{
            public const float c_UpdateDelay = .2f;
            public const float c_BallOffSetMin = 50;
            public const float c_BallOffSetMax = 70;
            public const float c_TouchDownOffsetMin = 150;
            public const float c_TouchDownOffsetMax = 250;
		}
        
		public static class DodgeNearestToSelf
		{
			public const float c_DetectionDistance = 30;
		}
		
		public static class OrbitingBallHolder
		{
			public const float c_UpdateDelay = .2f;
			public const float c_ProtectionRadiusMin = 20;
			public const float c_ProtectionRadiusMax = 25;
		}
        
        public static class StraightToBall
		{
			public const float c_UpdateDelay = .5f;
		}
	}

	public static class Camera
	{
		public static class Shake
		{
			/// <summary>
			/// Shake strengths rise in steps of one from light to heavy.
			/// </summary>
			public const float c_Light = 1;
			public const float c_Medium = 2;
			public const float c_Heavy = 3;
		}
        
        public static class SlowMotion
        {
            public const float c_SpeedTime = 0.07f;
            public const float c_RotationSpeed = 3;    
        }
	}
    
    public static class ColliderData
    {
        /// <summary>
        /// Collider radii grow from small to large as 2, 5 and 8.
        /// </summary>
        public const float c_SmallRadius = 2;
        public const float c_MediumRadius = 5;
        public const float c_LargeRadius = 8;
    }
    
    public static class Economy
    {
		public const int c_NbCxEarnedAtRankUp = 10;
    }
    
    public static class MoveSystem 
    {
        public const float c_MaxSpeedRandom = 5;
        public const float c_TouchDownOffset = 25;

        public const float c_SqrDistanceSeparation = 200;
    }

    public static class Pitch
    {
        /// <summary>
        /// Pitch size per axis is 622 wide, 100 high and 1300 long; c_Lenght keeps its spelling,
        /// and renaming it means updating every reader.
        /// </summary>
        public const float c_Width = 622;
        public const float c_Height = 100;
        public const float c_Lenght = 1300;
    }
    
    public static class Pool
    {
        /// <summary>
        /// Only the text "ragdoll" is stored, so renaming the constant leaves the key unchanged.
        /// </summary>
        public const string c_RagDollPool = "ragdoll";    
    }
}
