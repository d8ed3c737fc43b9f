/*
 * Exposes a VehicleAI's fields as properties. The level setter writes straight through to self,
 * and InitializeSpecs copies a level spec from a shared list.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class VehicleAIObj : ScriptableObject
{
    public VehicleAI self;

    public bool isOvertake { get { return self.overtake; } }
    public string vehicleId { get { return self.vehicleId; } }
    public GameObject prefab { get { return self.prefab; } }
    public int level { get { return self.level; } set { self.level = value; } }
    public VehicleLevelSpec technicSpec { get { return self.technicSpec; } }

    /// <summary>
    /// Levels are 1-based: level 1 reads vehicleLevels[0], so level must be between 1 and the list
    /// count.
    /// </summary>
    public void InitializeSpecs(List<VehicleLevelSpec> vehicleLevels)
    {
        // pull level specs
        self.technicSpec.Clone(vehicleLevels[self.level - 1]);
    }
}
