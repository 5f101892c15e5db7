/*
 * BaseUI screen whose only behaviour is inherited per-frame updating; data refresh and start-up do
 * nothing.
 */
using UnityEngine;

public class UIPlayerPowerUps : BaseUI {
    void Update() {
        base.Update();
    }
    
    public override void UpdateData() {
    }
    
    /// <summary>
    /// Tells BaseUI which screen this panel represents.
    /// </summary>
    public override EHomeSrcreen GetScreen() {
        return EHomeSrcreen.HS_PLAYER_POWER_UPS;
    }

    public override void Start() {
        
    }
}
