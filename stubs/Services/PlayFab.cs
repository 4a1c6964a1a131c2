// Stand-in for the PlayFab client's models: PlayFab's servers are not reached here; only the
// cloud script result type the game's reward handler takes.
namespace PlayFab.ClientModels
{
	public class ExecuteCloudScriptResult
	{
		public ScriptExecutionError Error;
	}

	public class ScriptExecutionError
	{
		public string Message;
	}
}
