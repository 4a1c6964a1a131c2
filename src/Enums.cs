/// <summary>
/// Shared enums, with the members the scripts name.
/// </summary>
public enum ActiveObsticles { Coins }

/// <summary>
/// Camera modes in the order ChangeCam cycles them; saved as an int under "PreferredCamera".
/// </summary>
public enum CameraState { FixedCam, FollowCam_360, HoodCam, OriginalFollowCam }

public enum Difficulty { }

public enum ObsticleStates { StopObsticles, StartObsticles }

public enum PowerUpType { Invencibilty, Nitro }

public enum RewardType { Coins, Gems }

public enum RewardedVideoTypes { ContinueWithTime, ContinueWithCrash, DoubleCoins }

public enum RoadTypes { Common, Rare }

public enum VirtualCurrency { coins, gems, keys, cars }
