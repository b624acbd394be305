/*
 * Turns session-lifecycle network messages into Zenject signals. Method injection stores the mode
 * and message services and subscribes to the orchestrator's scene initialize and finalize steps.
 * On scene initialization the simulator registers broadcast relays and client handlers for the
 * instructor's leaving and closed messages. The instructor registers a handler for the simulator's
 * close-session message. On scene finalization the instructor asks the server to disconnect it.
 */
using TellaDor.Services;
using Zenject;
using TellaDor.SimulatorModes;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;

public class NetworkSessionManager : IInitializeInScene, IFinalizeInScene {
	private ISimulatorModes simModes;
	private INetworkMessageService netMessageService;
	private readonly SimClosingNetSessionSignal simClosingSignal;
    private readonly PILeavingNetSessionSignal piLeavingSignal;
    private readonly PIClosedNetSessionSignal piClosedSignal;

    public NetworkSessionManager(SimClosingNetSessionSignal simClosingSignal,
        PILeavingNetSessionSignal piLeavingSignal,
        PIClosedNetSessionSignal piClosedSignal)
    {
        this.simClosingSignal = simClosingSignal;
        this.piLeavingSignal = piLeavingSignal;
        this.piClosedSignal = piClosedSignal;
    }
    
	/// <summary>
	/// Runs after the constructor has stored the signals. The handlers registered later can fire
	/// them, so the signals are available before any message arrives.
	/// </summary>
	[Inject]
	private void Inject(ISimulatorModes simModes, IOrchestrator orchestrator, INetworkMessageService netMessageService)
	{
		this.simModes = simModes;
		this.netMessageService = netMessageService;
		SubscribeToFlow(orchestrator);
	}
	
	public void SubscribeToFlow(IOrchestrator orchestrator)
	{
		orchestrator.SubscribeInitializeInScene(this);
		orchestrator.SubscribeFinalizeInScene(this);
	}

	public void InitializeInScene()
	{
		// The two mode checks are independent, so if both report true, client and host
		// registrations are both made.
		if (simModes.IsInstructorMode())
		{
			InitClientMode();
		}

		if (simModes.IsSimulationMode())
		{
			InitHostMode();
		}
	}
	
	public void FinalizeInScene()
	{
		if (simModes.IsInstructorMode())
		{
			netMessageService.ClientSendMessageToServer(NetMessageType.PI_REQUEST_DISCONNECT);
		}
	}

	private void InitHostMode()
	{
		netMessageService.RegisterServerBroadcastOthers<EmptyNetMessage>(NetMessageType.PI_LEAVING_SESSION);
		netMessageService.RegisterServerBroadcastOthers<EmptyNetMessage>(NetMessageType.PI_CLOSED);
		netMessageService.RegisterServerBroadcastOthers<EmptyNetMessage>(NetMessageType.SIM_CLOSE_SESSION);
		
		// The simulator also listens as a client for these two types. Each handler ignores the
		// empty payload and only fires its signal.
		netMessageService.RegisterClientMessageHandler<EmptyNetMessage>(NetMessageType.PI_LEAVING_SESSION, OnPILeaving);
		netMessageService.RegisterClientMessageHandler<EmptyNetMessage>(NetMessageType.PI_CLOSED, OnPIClosed);
	}
    
	private void OnPILeaving(BaseNetMessage message)
	{
        piLeavingSignal.Fire();
	}

	private void OnPIClosed(BaseNetMessage message)
	{
        piClosedSignal.Fire();
	}
	
	
	private void InitClientMode()
	{
        netMessageService.RegisterClientMessageHandler<EmptyNetMessage>(NetMessageType.SIM_CLOSE_SESSION, OnSimClosing);
	}
	
	private void OnSimClosing(BaseNetMessage message)
	{
        simClosingSignal.Fire();
	}

}
