/// <summary>
/// Static game state shared across scenes: pause, level completed or failed, control mode, and
/// music, which starts on.
/// </summary>
public class GamePlayValues {

	public static bool isGamePaused;
	public static bool islevelCompleted;
	public static bool isLevelFailed;
	public static bool isButtonsConrtol;
	public static bool isSteeringConrtol;
	public static bool isAccelerometerConrtol;
	public static bool isMusicOn = true;
}
