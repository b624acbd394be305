/*
 * Sequences startup. Start waits 0.1 seconds, then initializes the global orchestrator. When that
 * completes, the scene orchestrator is initialized. When loading completes, all GUI screens are
 * hidden. Each handler unsubscribes itself, so each step runs once.
 */
using UnityEngine;
using System.Collections;
using Zenject;
using TellaDor.Services;

public class OrchestratorHelper : MonoBehaviour
{
    [Inject]
    GlobalOrchestratorFromList globalOrchestrator;

    [Inject]
    IOrchestrator orchestrator;

    [Inject]
    IGUIService guiService;

    void Start()
    {
        // Subscribing before the coroutine starts ensures the completion event cannot be missed.
        globalOrchestrator.OnInitializationComplete += OnGlobalOrchestratorCompleted;
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        yield return new WaitForSeconds(0.1f);
        globalOrchestrator.Initialize();
    }

    void OnGlobalOrchestratorCompleted()
    {
        globalOrchestrator.OnInitializationComplete -= OnGlobalOrchestratorCompleted;
        orchestrator.OnLoadComplete += OnLoadComplete;
        orchestrator.Init();
    }

    void OnLoadComplete()
    {
        orchestrator.OnLoadComplete -= OnLoadComplete;
        guiService.HideAllScreens();
    }
}
