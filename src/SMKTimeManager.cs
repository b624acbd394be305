/*
 * Tracks exercise session time on the simulator and on a PI client. The simulator reads
 * SESSION_TIME, starts its clock, and answers SESSIONTIME_REQUEST by sending every client its
 * current GetTime. A PI registers a response handler when it connects, then polls the server until
 * a response arrives. Each response rebases the PI's local clock on the server's value. A
 * SESSION_TIME of zero means unlimited: time counts up and no completion fires. Otherwise it
 * counts down, and a once-per-second check raises OnExerciseCompleted after it passes zero.
 */
using System;
using System.Collections;
using TellaDor.Configuration;
using TellaDor.Services;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;

public class SMKTimeManager : MonoBehaviour
{
    public event Action OnExerciseCompleted;
    public bool IsInfinite { get; private set; }

    private IContextService _contextService;
    private INetworkMessageService _networkMessageService;
    private IConfiguration _configuration;
    private INetworkService _networkService;
    private NetworkMessageID networkMessageId;

    private Coroutine _requestTimeCoroutine;
    private Coroutine _checkTimeOutCoroutine;
    private float _exerciseTime;
    private float _initialTime;
    private float _currentTime;
    private bool _exerciseStarted;

    private bool _isPI;

    [Inject]
    void Init(IContextService contextService, INetworkMessageService networkMessageService, IConfiguration configuration, INetworkService networkService)
    {
        _contextService = contextService;
        _networkMessageService = networkMessageService;
        _configuration = configuration;
        _networkService = networkService;

        // The role is fixed once at injection and selects the server or client branch in every
        // method below.
        _isPI = _configuration.ProductModel.IsPI;

        _networkService.OnClientConnected += OnClientConnected;
        _networkService.OnClientDisconnected += OnClientDisconnected;
    }

    private void OnClientDisconnected(NetworkConnection conn)
    {
        if (_isPI)
        {
            _networkMessageService.UnRegisterClientMessageHandler(networkMessageId);
        }
    }

    private void OnClientConnected(NetworkConnection conn)
    {
        if (_isPI)
        {
            // The handler id is kept for unregistering. A reconnect overwrites it with the new
            // registration.
            networkMessageId = _networkMessageService.RegisterClientMessageHandler<FloatNetMessage>(NetMessageType.SESSIONTIME_RESPONSE, OnSessionTimeResponse);
        }
    }

    public void InitializeExercise()
    {
        // The value is read as seconds, since it is compared against Time.unscaledTime
        // differences. For example, "300" gives a five-minute countdown.
        _exerciseTime = float.Parse(_contextService.OriginalExerciseParameteres["SESSION_TIME"]);
        SetInfiniteTime();

        if (!_isPI)
        {
            _networkMessageService.RegisterServerMessageHandler(NetMessageType.SESSIONTIME_REQUEST, OnSessionTimeRequest);

            // Uses unscaledTime, so changes to Time.timeScale do not stretch the session.
            _initialTime = Time.unscaledTime;
            _exerciseStarted = true;

            if (IsInfinite)
            {
                // Unlimited sessions still answer time requests but skip the timeout check.
                return;
            }
            
            StartCoroutine(CheckTimeOut());
        }
        else
        {
            _exerciseStarted = true;
            // Marked as started before any response arrives. Until the first one, the clock uses
            // whatever _currentTime and _initialTime already hold.
            _requestTimeCoroutine = StartCoroutine(RequestSessionTime());
        }
    }

    private void SetInfiniteTime()
    {
        // Only an exact 0 counts as unlimited. A negative value makes CheckTimeOut finish at its
        // first check.
        IsInfinite = _exerciseTime.Equals(0.0f);
    }

    private IEnumerator CheckTimeOut()
    {
        var waitForSeconds = new WaitForSeconds(1.0f);

        // Checked once per second, so completion fires up to about a second after the remaining
        // time drops below zero.
        while (GetTime() >= 0.0f)
        {
            yield return waitForSeconds;
        }

        if (ObjectUtil.IsNotNull(OnExerciseCompleted))
        {
            OnExerciseCompleted.Invoke();
        }
    }

    private IEnumerator RequestSessionTime()
    {
        var waitTime = new WaitForSeconds(0.1f);

        while (true)
        {
            // Repeats every 0.1 seconds until OnSessionTimeResponse stops this coroutine.
            _networkMessageService.ClientSendMessageToServer(NetMessageType.SESSIONTIME_REQUEST);
            yield return waitTime;
        }
    }

    public float GetTime()
    {
        if (IsInfinite)
        {
            return GetCurrentTime();
        }

        return GetRemainingTime();
    }

    public float GetCurrentTime()
    {
        if (_isPI)
        {
            if (!_exerciseStarted)
            {
                return 0.0f;
            }

            // The server's last reported value plus the time elapsed since that response arrived.
            return _currentTime + (Time.unscaledTime - _initialTime);
        }
        if (!_exerciseStarted)
        {
            return 0.0f;
        }

        return (Time.unscaledTime - _initialTime);
    }

    private float GetRemainingTime()
    {
        if (_isPI)
        {
            if (!_exerciseStarted)
            {
                return 0.0f;
            }

            // For example, if the server reported 120 seconds left and 3 seconds have passed
            // locally, this returns 117.
            return _currentTime - (Time.unscaledTime - _initialTime);
        }
        if (!_exerciseStarted)
        {
            return 0.0f;
        }

        // For example, 300 seconds of session time with 50 seconds elapsed leaves 250.
        return _exerciseTime - (Time.unscaledTime - _initialTime);
    }

    public string GetFormattedCurrentTime()
    {
        // Shows elapsed time in both modes. Counting down, 300 minus 250 remaining shows "00:50".
        // Hours are dropped, so 3725 seconds shows "02:05".
        TimeSpan span = TimeSpan.FromSeconds(_exerciseStarted ? (IsInfinite ? GetCurrentTime() : _exerciseTime - GetRemainingTime()) : 0.0f);

        return string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
    }

    private void OnSessionTimeRequest(NetworkMessage netMsg)
    {
        // The server's own GetTime is sent to every client, whichever client asked.
        _networkMessageService.ServerSendMessageToAll(NetMessageType.SESSIONTIME_RESPONSE, new FloatNetMessage(GetTime()));
    }
    
    private void OnSessionTimeResponse(BaseNetMessage netMsg)
    {
        // Polling stops on the first response. Later responses, including ones triggered by other
        // clients' requests, still rebase the clock.
        StopCoroutine(_requestTimeCoroutine);
        
        var message = netMsg as FloatNetMessage;

        _initialTime = Time.unscaledTime;
        _currentTime = message.value;

        // The null check keeps a single timeout coroutine running, however many responses arrive.
        if (IsInfinite || _checkTimeOutCoroutine != null) return;

        _checkTimeOutCoroutine = StartCoroutine(CheckTimeOut());
    }

    public void FinalizeExercise()
    {
        // Stops polling and the timeout check. Clearing the coroutine reference lets the next
        // exercise start a new check.
        StopAllCoroutines();

        _checkTimeOutCoroutine = null;
        _exerciseTime = 0.0f;
        _exerciseStarted = false;
    }
    
    private void OnDestroy()
    {
        if (ObjectUtil.IsNotNull(_networkService))
        {
            _networkService.OnClientConnected -= OnClientConnected;
            _networkService.OnClientDisconnected -= OnClientDisconnected;
        }

        if (!_isPI && ObjectUtil.IsNotNull(_networkMessageService))
        {
            _networkMessageService.UnRegisterServerMessageHandler(NetMessageType.SESSIONTIME_REQUEST);
        }

        // The client handler is unregistered only if it was registered on a connect.
        if (_isPI && ObjectUtil.IsNotNull(networkMessageId))
        {
            _networkMessageService.UnRegisterClientMessageHandler(networkMessageId);
        }
    }
}
