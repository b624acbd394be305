/*
 * While a scene is active, answers any UDP message containing "SCENARIO" by sending the exercise's
 * SCENARIO parameter back to the sender's address. Subscription follows the orchestrator's scene
 * initialize and finalize steps.
 */
using Zenject;
using TellaDor.Services;

public class UDPListener : IInitializeInScene, IFinalizeInScene
{
	private INetworkService netService;
	private IContextService context;

	[Inject]
	private void InitListener(IOrchestrator orchestrator, INetworkService netService, IContextService context)
	{
        this.netService = netService;
		this.context = context;
		SubscribeToFlow(orchestrator);
	}
	
	public void SubscribeToFlow(IOrchestrator orchestrator)
	{
		orchestrator.SubscribeInitializeInScene(this);
		orchestrator.SubscribeFinalizeInScene(this);
	}

    public void InitializeInScene()
    {
        netService.OnUdpMessageReceived += OnReceived;
    }

    public void FinalizeInScene()
    {
        netService.OnUdpMessageReceived -= OnReceived;
    }

    void OnReceived(string msg, string ip)
    {
        // A case-sensitive substring match, so any message that contains the word triggers a
        // reply.
        if (msg.Contains("SCENARIO"))
        {
            netService.SendUdpMessage(context.OriginalExerciseParameteres["SCENARIO"], ip);
        }
    }

}
