/// <summary>
/// The voice sounds SFXManager plays.
/// </summary>
public enum SFX { JumpMale, JumpFemale, FallingMale, FallingFemale }
