/*
 * Data types of the settlement: settler state flags, sickness and gender, the amount of each stock
 * one settler uses, and storage assets that limit which item categories they accept.
 */
using System;
using System.Collections.Generic;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    /// <summary>
    /// Values are powers of two, so states combine; Resting with Hungry is 10.
    /// </summary>
    [Flags]
    public enum SettlerFlags
    {
        /// <summary>
        /// Zero, so it means that no flag is set.
        /// </summary>
        None = 0,
        Exploring = 1,
        Resting = 2,
        Dead = 4,
        Hungry = 8
    }

    public enum SicknessState
    {
        None,
        Sick,
        VerySick
    }

    public enum SettlerGender
    {
        Male,
        Female
    }

    public class MedicamentsUsage
    {
        public float Usage { get; set; }
    }

    /// <summary>
    /// What one settler uses of each stock.
    /// </summary>
    public class SettlersConsumptionConfig
    {
        public float ClothesDurabilityUsage { get; set; }
        public float NutritionUsage { get; set; }
        public float FuelUsage { get; set; }
        public float HydrationUsage { get; set; }
        public List<MedicamentsUsage> MedicamentsUsage { get; } = new List<MedicamentsUsage>();
    }

    public class StorageTypeSO : ScriptableObject
    {
        [SerializeField]
        private List<ItemCategorySO> _allowedCategories = new List<ItemCategorySO>();

        /// <summary>
        /// Callers see the categories only as a sequence to read.
        /// </summary>
        public IEnumerable<ItemCategorySO> AllowedCategories => _allowedCategories;
    }
}
