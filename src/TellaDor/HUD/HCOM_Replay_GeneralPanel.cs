/*
 * Replay header panel that shows the remote simulator's serial and IP from the context, plus the
 * date, hour and student name from the current replay header, skipping any header field equal to
 * "-". It fires the exit signal when the exit button is clicked.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using System;
using TellaDor.Services;

namespace TellaDor.HUD
{
    public class HCOM_Replay_GeneralPanel : AbstractHComponent
    {
        HDES_Replay_GeneralPanel generalPanelDescriptor;

        ISceneReplayService _sceneReplayService;
        IContextService _contextService;
        ExitGUIControlSignal _exitGUIControlSignal;

        /// <summary>
        /// Zenject calls this with the three dependencies, and InitializeComponent relies on them.
        /// </summary>
        [Inject]
        private void Initialize(ISceneReplayService sceneReplayService, IContextService contextService, ExitGUIControlSignal exitGUIControlSignal)
        {
            _sceneReplayService = sceneReplayService;
            _contextService = contextService;
            _exitGUIControlSignal = exitGUIControlSignal;
        }
        
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            generalPanelDescriptor = (HDES_Replay_GeneralPanel)descriptor;

            if(ObjectUtil.IsNotNull(_contextService.GetVariableValue<string>("Remote_Serial_Number")))
            {
                generalPanelDescriptor.SimulatorText.text = _contextService.GetVariableValue<string>("Remote_Serial_Number");
            }

            if (ObjectUtil.IsNotNull(_contextService.GetVariableValue<string>("Remote_IP")))
            {
                generalPanelDescriptor.IPText.text = "IP " + _contextService.GetVariableValue<string>("Remote_IP");
            }
            
            if (!_sceneReplayService.CurrentReplayHeader.Date.Equals("-"))
            {
                generalPanelDescriptor.DateText.text = _sceneReplayService.CurrentReplayHeader.Date;
            }
            if (!_sceneReplayService.CurrentReplayHeader.Hour.Equals("-"))
            {
                generalPanelDescriptor.HourText.text = _sceneReplayService.CurrentReplayHeader.Hour;
            }
            if (!_sceneReplayService.CurrentReplayHeader.StudentName.Equals("-"))
            {
                generalPanelDescriptor.StudentNameText.text = _sceneReplayService.CurrentReplayHeader.StudentName;
            }

            generalPanelDescriptor.ExitSession.onClick.AddListener(OnReplayClosing);

        }

        
        public override void ShowComponent(object screenData)
        {
            return;
        }

       
        /// <summary>
        /// Removes the listener added in InitializeComponent.
        /// </summary>
        private void OnDestroy()
        {
            generalPanelDescriptor.ExitSession.onClick.RemoveListener(OnReplayClosing);

        }

        private void OnReplayClosing()
        {
            _exitGUIControlSignal.Fire();
            return;
        }

    }

}
