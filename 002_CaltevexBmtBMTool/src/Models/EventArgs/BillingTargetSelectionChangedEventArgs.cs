/*
 * Carries the kind and code of a newly selected billing target. CommonItemStateHolder raises it
 * with Departmenet for a department code and LineNumber for a line number. The kind is fixed at
 * construction, while the target has a public setter.
 */
namespace Caltevex.Bmt.BMTool.Models.EventArgs
{
    public enum BillingTargetType
    {
        Departmenet,
        LineNumber,
    }
    public class BillingTargetSelectionChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 選択された請求先種別
        /// </summary>
        public BillingTargetType SelectedBillingTartgetType { get; private set; }
        /// <summary>
        /// 選択された請求先
        /// </summary>
        public string SelectedBillingTarget { get; set; }
        public BillingTargetSelectionChangedEventArgs(BillingTargetType billingTargetType, string selectedBillingTarget)
        {
            SelectedBillingTartgetType = billingTargetType;
            SelectedBillingTarget = selectedBillingTarget;
        }
    }
}
