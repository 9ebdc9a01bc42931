// Engine stand-in (UnityEngine.UI, UnityEngine.Advertisements): a label's text and colour; no ad
// service here, so no video ad is ever ready.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0.2f, 0.2f, 0.2f);
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return false; }
		public static void Show(string placementId) { }
	}
}
