// Stand-in for the Windows ad plugin (PubCenter) helper: the ad control can be built in the page
// grid, but no ad ever arrives; the failure is reported once through the error message.
namespace Windows_Ad_Plugin
{
	public class Helper
	{
		public enum HORIZONTAL_ALIGNMENT
		{
			CENTER
		}

		public enum VERTICAL_ALIGNMENT
		{
			TOP,
			BOTTOM
		}

		static Helper instance;

		bool built;
		string error = string.Empty;

		public static Helper Instance
		{
			get
			{
				if (instance == null)
					instance = new Helper();
				return instance;
			}
		}

		public bool IsThereAnAd()
		{
			return false;
		}

		public bool IsBuilt()
		{
			return built;
		}

		public bool HasGrid()
		{
			return true;
		}

		public void CreateAd(string appId, string unitId, float height, float width, bool autoRefresh, HORIZONTAL_ALIGNMENT horizontalAlignment, VERTICAL_ALIGNMENT verticalAlignment)
		{
			built = true;
			error = "No ad available";
		}

		public void HandleDestruction()
		{
			built = false;
		}

		public string GetErrorMesssage()
		{
			string message = error;
			error = string.Empty;
			return message;
		}

		public string GetDebugMessage()
		{
			return string.Empty;
		}
	}
}
