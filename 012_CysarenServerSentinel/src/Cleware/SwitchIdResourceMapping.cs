/*
 * Attaches a localized display name to each of the sixteen SwitchId values, Switch0 through
 * Switch15, by registering one callback per value with the ResourceMapping base. Each callback
 * copies a string from the SwitchIdResources resource class into the DisplayName of the object it
 * receives.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Cleware
{
    public class SwitchIdResourceMapping : ResourceMapping<SwitchId>
    {
        public SwitchIdResourceMapping()
        {
            // The resource property is read each time the lambda runs, not when it is registered,
            // so the text follows SwitchIdResources.Culture at that moment; a null culture falls
            // back to the current UI culture.
            Member(SwitchId.Switch0, r => r.DisplayName = SwitchIdResources.Switch0_DisplayName);
            Member(SwitchId.Switch1, r => r.DisplayName = SwitchIdResources.Switch1_DisplayName);
            Member(SwitchId.Switch2, r => r.DisplayName = SwitchIdResources.Switch2_DisplayName);
            Member(SwitchId.Switch3, r => r.DisplayName = SwitchIdResources.Switch3_DisplayName);
            Member(SwitchId.Switch4, r => r.DisplayName = SwitchIdResources.Switch4_DisplayName);
            Member(SwitchId.Switch5, r => r.DisplayName = SwitchIdResources.Switch5_DisplayName);
            Member(SwitchId.Switch6, r => r.DisplayName = SwitchIdResources.Switch6_DisplayName);
            Member(SwitchId.Switch7, r => r.DisplayName = SwitchIdResources.Switch7_DisplayName);
            Member(SwitchId.Switch8, r => r.DisplayName = SwitchIdResources.Switch8_DisplayName);
            Member(SwitchId.Switch9, r => r.DisplayName = SwitchIdResources.Switch9_DisplayName);
            Member(SwitchId.Switch10, r => r.DisplayName = SwitchIdResources.Switch10_DisplayName);
            Member(SwitchId.Switch11, r => r.DisplayName = SwitchIdResources.Switch11_DisplayName);
            Member(SwitchId.Switch12, r => r.DisplayName = SwitchIdResources.Switch12_DisplayName);
            Member(SwitchId.Switch13, r => r.DisplayName = SwitchIdResources.Switch13_DisplayName);
            Member(SwitchId.Switch14, r => r.DisplayName = SwitchIdResources.Switch14_DisplayName);
            Member(SwitchId.Switch15, r => r.DisplayName = SwitchIdResources.Switch15_DisplayName);
        }
    }
}
