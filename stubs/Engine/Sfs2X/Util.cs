// Replacement for the SmartFoxServer 2X client's Sfs2X.Util.ConfigData: where SmartFox.Connect goes.
namespace Sfs2X.Util
{
	public class ConfigData
	{
		public string Host = "127.0.0.1";
		public int Port = 9933;
		public string Zone;
	}
}
