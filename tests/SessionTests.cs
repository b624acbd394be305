using System;
using TellaDor.Configuration;
using TellaDor.Services;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;
using UnityEngine.Networking;
using Xunit;

public class SessionTests : ProgramTest
{
    private Program _simulator;
    private Program _panel;

    private void StartBoth()
    {
        _simulator = Start(Simulator);
        _panel = Start(Instructor);
        Until(() => Resolve<NetworkService>(_simulator).Client.isConnected && Resolve<NetworkService>(_panel).Client.isConnected);
    }

    [Fact]
    public void SessionMessagesReachTheOtherSideAndThePanelLeaves()
    {
        StartBoth();
        int fired = 0;
        Resolve<PILeavingNetSessionSignal>(_simulator).Listen(() => fired++);
        Resolve<PIClosedNetSessionSignal>(_simulator).Listen(() => fired++);
        Resolve<SimClosingNetSessionSignal>(_panel).Listen(() => fired++);
        Resolve<INetworkMessageService>(_panel).ClientSendMessageToServer(NetMessageType.PI_LEAVING_SESSION);
        Resolve<INetworkMessageService>(_panel).ClientSendMessageToServer(NetMessageType.PI_CLOSED);
        Resolve<INetworkMessageService>(_simulator).ClientSendMessageToServer(NetMessageType.SIM_CLOSE_SESSION);
        Until(() => fired == 3);

        bool disconnected = false;
        Resolve<INetworkService>(_panel).OnClientDisconnected += connection => disconnected = true;
        ((IDisposable)Resolve<IOrchestrator>(_panel)).Dispose();
        Until(() => disconnected && NetworkServer.connections.Count == 1);
    }

    [Fact]
    public void BroadcastSkipsTheSenderAndUnregisteredHandlersStaySilent()
    {
        StartBoth();
        INetworkMessageService panelMessages = Resolve<INetworkMessageService>(_panel);
        int silent = 0;
        panelMessages.RegisterClientMessageHandler<EmptyNetMessage>(NetMessageType.PI_LEAVING_SESSION, message => silent++);
        panelMessages.UnRegisterClientMessageHandler(panelMessages.RegisterClientMessageHandler<EmptyNetMessage>(NetMessageType.SIM_CLOSE_SESSION, message => silent++));
        int fired = 0;
        Resolve<PILeavingNetSessionSignal>(_simulator).Listen(() => fired++);
        Resolve<SimClosingNetSessionSignal>(_panel).Listen(() => fired++);

        panelMessages.ClientSendMessageToServer(NetMessageType.PI_LEAVING_SESSION);
        Resolve<INetworkMessageService>(_simulator).ClientSendMessageToServer(NetMessageType.SIM_CLOSE_SESSION);
        Until(() => fired == 2);
        Frames(5);

        Assert.Equal(0, silent);
    }

    [Fact]
    public void PanelFollowsTheSimulatorsTimeUntilTheExerciseCompletes()
    {
        StartBoth();
        int completed = 0;
        _panel.TimeManager.OnExerciseCompleted += () => completed++;
        Frames(3, 0.1f);
        Until(() => Math.Abs(_panel.TimeManager.GetTime() - _simulator.TimeManager.GetTime()) < 0.5f);
        Until(() => _simulator.Completed && _panel.Completed, 5.0f);
        Frames(5, 5.0f);
        Assert.Equal(1, completed);
        Assert.True(_simulator.TimeManager.GetTime() < 0.0f);
    }

    [Fact]
    public void ZeroSessionTimeCountsUpUntilFinalized()
    {
        SMKTimeManager time = Start("simulator", "SESSION_TIME=0", "SCENARIO=CITY").TimeManager;
        Frames(1, 65.0f);

        Assert.InRange(time.GetTime(), 65.0f, 66.0f);
        Assert.Equal("01:05", time.GetFormattedCurrentTime());
        time.FinalizeExercise();
        Assert.Equal(0.0f, time.GetTime());
    }

    [Fact]
    public void ScenarioQueryIsAnsweredToTheSender()
    {
        StartBoth();
        string answer = null;
        INetworkService panelNetwork = Resolve<INetworkService>(_panel);
        panelNetwork.OnUdpMessageReceived += (message, ip) => answer = message + "@" + ip;
        string simulatorAddress = Resolve<IConfiguration>(_panel).Network.RemoteAddress;

        panelNetwork.SendUdpMessage("SCENARIO?", simulatorAddress);

        Until(() => answer != null);
        Assert.Equal("CITY@" + simulatorAddress, answer);
    }
}
