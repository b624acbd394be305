/*
 * Instructor panel that shows a live feed from either a local webcam or an RTSP camera played
 * through the descriptor's PlayVlc component, with the source chosen once at initialization. The
 * webcam is tried first, using a device name looked up by the remote serial number, and the RTSP
 * camera is configured only when no webcam was set up. The UI elements of the unused source are
 * destroyed. One button flips _buttonOn and starts or stops the chosen source. Replay mode shows
 * the not-allowed message and removes both sources.
 */
using UnityEngine;
using UnityEngine.UI;
using TellaDor.Configuration;
using TellaDor.Services;
using System;
using TellaDor.SimulatorModes;
using Zenject;

namespace TellaDor.HUD
{
    public class HCOM_PI_Webcam : AbstractHComponent
    {
        private enum CameraType
        {
            NONE, WEBCAM, FOSCAM
        }

        [Inject]
        private IConfiguration _configuration;

        [Inject]
        private IContextService _contextService;

        [Inject]
        private ISimulatorModes _simMode;

        /// <summary>
        /// Stays NONE, the enum default, unless InitializeWebcam or InitializeFoscam succeeds. NONE
        /// leads to the not-allowed message and no click handler.
        /// </summary>
        private CameraType _currentCameraType;

        //Descriptor
        HDES_PI_Webcam _descriptor;

        //Boton activo
        private bool _buttonOn;

        //Gestión WEBCAM
        private WebCamTexture webcamTexture;

        /// <summary>
        /// Reads the texture directly, so it is meaningful only after InitializeWebcam has created
        /// one.
        /// </summary>
        public bool WebcamIsPlaying
        {
            get { return webcamTexture.isPlaying; }
            private set
            {
                if (_buttonOn != WebcamIsPlaying) ChangeStateButton();
            }
        }

        #region FOSCAM
        //Gestión RTSP - FOSCAM
        private string _url;
        private bool _foscamPlaying;
        /// <summary>
        /// Setting the flag also flips the button when the two states disagree, which keeps
        /// _buttonOn in step with playback started or stopped in code.
        /// </summary>
        public bool FoscamPlaying
        {
            get { return _foscamPlaying; }
            set
            {
                _foscamPlaying = value;
                if (_buttonOn != FoscamPlaying) ChangeStateButton();
            }
        }
        #endregion

        /// <summary>
        /// In replay mode the method returns after removing both sources' UI, so no click listener
        /// is attached.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            _descriptor = (HDES_PI_Webcam)descriptor;
            _buttonOn = false;

            if (_simMode.Mode == Mode.Replay)
            {
                ShowNotAllowedPopup();
                NoWebcamConnected();
                NoFoscamConnected();
                return;
            }

            InitializeWebcam();
            if (_currentCameraType.Equals(CameraType.WEBCAM))
            {
                NoFoscamConnected();
            }
            else
            {
                InitializeFoscam();
            }

            switch (_currentCameraType)
            {
                case CameraType.WEBCAM:
                    _descriptor.buttonOff.onClick.AddListener(OnClickWebcam);
                    break;

                case CameraType.FOSCAM:
                    _descriptor.buttonOff.onClick.AddListener(OnClickFoscam);
                    break;

                default:
                    ShowNotAllowedPopup();
                    break;
            }            
        }

        // Asigna conexiones a la Webcam
        private void InitializeWebcam()
        {
            ShowWebcamDeviceConnected();
            string deviceName = GetDeviceNameWebcam();
            // An empty name is still passed on to WebCamTexture, which then opens the default
            // device, as the log message states.
            if (deviceName == null || deviceName == string.Empty)
            {
                Debug.Log("No existe nombre de dispositivo para ese serial. Se procede a conectar con el primer dispositivo por defecto.");
            }
            try
            {
                // With no devices at all, the exception is thrown on purpose so that the catch
                // removes the webcam image and _currentCameraType stays NONE.
                if (WebCamTexture.devices.Length == 0) throw new InvalidOperationException("No webcam device");
                webcamTexture = new WebCamTexture(deviceName);
                _descriptor.webcamImage.material.mainTexture = webcamTexture;
                // The image stays black until playback starts. PlayWebcam turns it white and
                // StopWebcam turns it black again.
                _descriptor.webcamImage.color = Color.black;
                _currentCameraType = CameraType.WEBCAM;
                Debug.Log("Se ha conectado el dispositivo " + deviceName);
            }
            catch
            {
                Debug.Log("No hemos encontrado el dispositivo " + deviceName);
                NoWebcamConnected();
            }
        }

        private static void ShowWebcamDeviceConnected()
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            Debug.Log("WebCamDevice List:");

            for (int i = 0; i < devices.Length; ++i)
            {
                Debug.Log(devices[i].name);
            }
        }

        private void NoWebcamConnected()
        {
            // Passing true for allowDestroyingAssets removes the image immediately rather than at
            // the end of the frame.
            DestroyImmediate(_descriptor.webcamImage, true);
        }

        private void ShowNotAllowedPopup()
        {
            _descriptor.infoText.text = Localization.Get("Locution_0860");
            _descriptor.infoText.gameObject.SetActive(true);
        }

        #region WEBCAM

        // Comportamiento del botón activar/desactivar
        private void OnClickWebcam()
        {
            ChangeStateButton();
            if (_buttonOn) PlayWebcam();
            else StopWebcam();
        }

        // Técnicamente lo hemos implementado así al ser el panel de instructor... Un panel normal no debería permitirlo.
        private void ChangeStateButton()
        {
            // _buttonOn is flipped first so the click handlers can read the new state to choose
            // play or stop. The buttonOn graphic is enabled only while the state is on.
            _buttonOn = !_buttonOn;
            _descriptor.buttonOn.enabled = _buttonOn;
        }

        public override void ShowComponent(object screenData)
        {
            // Returns without calling the base, so the base show logic never runs for this panel.
            return;
        }

        private void PlayWebcam()
        {
            if (webcamTexture.isPlaying) return;
            else
            {
                webcamTexture.Play();
                _descriptor.webcamImage.color = Color.white;
            }
        }

        private void StopWebcam()
        {
            // Checks that the texture exists first, because OnDestroy also calls this when no
            // webcam was set up.
            if (webcamTexture && webcamTexture.isPlaying)
            {
                webcamTexture.Stop();
                _descriptor.webcamImage.color = Color.black;
            }
        }
        #endregion

        #region FOSCAM
        // Asigna conexiones a la Foscam
        private void InitializeFoscam()
        {
            FoscamPlaying = false;
            // Missing RTSP configuration also shows the not-allowed message, while a missing URL
            // only removes the feed UI.
            if (_configuration == null || _configuration.FoscamConfigurationDB == null)
            {
                Debug.Log("No existe configuración de foscam");
                NoFoscamConnected();
                ShowNotAllowedPopup();
                return;
            }

            _url = GetUrlFoscam();
            if (string.IsNullOrEmpty(_url))
            {
                Debug.Log("No existe url de foscam");
                NoFoscamConnected();
                return;
            }
            Debug.Log("Url Foscam conectada");
            _currentCameraType = CameraType.FOSCAM;
        }

        // Busca en ficheros de configuración en panel instructor cuál es la configuración de la Webcam.
        private string GetDeviceNameWebcam()
        {
            if (_configuration.WebcamConfigurationDB == null)
            {
                Debug.Log("No existe fichero de configuración para la webcam.");
                return string.Empty;
            }
            // NUL characters are removed from the serial read from the context before it is used
            // as the lookup key.
            string remoteSerialNumber = _contextService.GetVariableValue<string>("Remote_Serial_Number").Replace("\0", "");
            WebcamConfigParam webcamConfig = _configuration.WebcamConfigurationDB.GetParamByID(remoteSerialNumber);
            Debug.Log("REMOTE_SERIAL_NUMBER " + remoteSerialNumber);
            if (ObjectUtil.IsNotNull(webcamConfig))
            {
                return webcamConfig.DeviceName;
            }
            else
            {
                return string.Empty;
            }
        }

        // Busca en ficheros de configuración en panel instructor cuál es la configuración de la Foscam.
        private string GetUrlFoscam()
        {
            FoscamConfigParam foscamConfig = _configuration.FoscamConfigurationDB.GetParamByID(_contextService.GetVariableValue<string>("Remote_Serial_Number").Replace("\0", ""));
            if (ObjectUtil.IsNotNull(foscamConfig))
            {
                // A configured Url takes precedence. Otherwise the RTSP address is built from
                // user, password, IP and port, followed by a fixed stream path.
                return foscamConfig.Url ?? "rtsp://" + foscamConfig.User + ":" + foscamConfig.Password + "@" + foscamConfig.Ip + ":" + foscamConfig.Port + "/videoSub";
            }
            else
            {
                return string.Empty;
            }
        }

        private void NoFoscamConnected()
        {
            DestroyImmediate(_descriptor.foscamImage, true);
            DestroyImmediate(_descriptor.PlayVlc, true);
        }

        // Comportamiento del botón activar/desactivar
        private void OnClickFoscam()
        {
            ChangeStateButton();
            if (_buttonOn) PlayFoscam();
            else StopFoscam();
        }

        private void PlayFoscam()
        {
            // Guards against starting playback twice. Setting FoscamPlaying afterwards also
            // re-syncs the button when needed.
            if (FoscamPlaying) return;
            else
            {
                _descriptor.PlayVlc.PlayFoscam(_url);
                FoscamPlaying = true;
            }
        }

        private void StopFoscam()
        {
            if (FoscamPlaying)
            {
                // This also runs from OnDestroy, and NoFoscamConnected may already have destroyed
                // PlayVlc, so both references are checked.
                if (ObjectUtil.IsNotNull(_descriptor) && ObjectUtil.IsNotNull(_descriptor.PlayVlc))
                {
                    _descriptor.PlayVlc.StopFoscam();
                    FoscamPlaying = false;
                }                
            }
        }
        #endregion

        /// <summary>
        /// Stops whichever source is playing and clears every click listener on the button.
        /// </summary>
        private void OnDestroy()
        {
            StopWebcam();
            StopFoscam();
            _descriptor.buttonOff.onClick.RemoveAllListeners();
        }
    }
}
