/*
 * Serializable set of three Wwise events for the settler, building and tab button sounds.
 */
using System;
using AK.Wwise;

namespace ElleLia.VF.Settlement.Summary.Presentation
{
    [Serializable]
    public class SettlementSummaryUiSFXCollection
    {
        public Event SettlerButtonSFX;
        public Event BuildingButtonSFX;
        public Event TabButtonSFX;
    } 
}
