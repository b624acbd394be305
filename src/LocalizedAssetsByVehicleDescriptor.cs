/*
 * Lists default scene objects, plus per-vehicle object sets with an optional traffic-setting
 * override keyed by a vehicle menu id. On Awake it deactivates these objects, so they start hidden
 * until other code enables the ones that match.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizedAssetsByVehicleDescriptor : MonoBehaviour
{
    public DefaulGameObjects defaultGameObjects;
   
    [Serializable]
    public struct DefaulGameObjects
    {
        public GameObject[] sceneAssets;
    }

    [Serializable]
    public class VehicleId
    {
        [ConstPopup(typeof(VehicleDatabase.MenuKey))]
        public string userVehicleId;
        public GameObject[] sceneAssetsForVehicle;
        public bool overridesTrafficSetting;
        public TrafficSetting trafficSetting;
    }

    public VehicleId[] vehicleIds;

    private void Awake()
    {
        // The per-vehicle loop sits inside this null check. When sceneAssets is null, the
        // vehicle-specific objects are left in their current state.
        if (defaultGameObjects.sceneAssets != null)
        {
            foreach (GameObject sceneAsset in defaultGameObjects.sceneAssets)
            {
                sceneAsset.SetActive(false);
            }

            foreach (VehicleId assets in vehicleIds)
            {
                foreach (GameObject assetsGameObject in assets.sceneAssetsForVehicle)
                {
                    assetsGameObject.SetActive(false);
                }
            }
        }
    }
}
