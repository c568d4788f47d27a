public class _Constants {

	public static int TotalCash;
	public static bool Adcheck;
	// The chosen vehicle's key, the one ItemSelectionScript saves too.
	public static string Character = "VehicleId";
}
