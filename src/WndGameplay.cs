/*
 * Gameplay window handlers: switching music on entry, resetting in-app ad banners, restarting the
 * level and forwarding each on-screen control's press and release to the motorcycle controller.
 */
using UnityEngine;

public class WndGameplay : MonoBehaviour
{
    public static WndGameplay Instance;

    /// <summary>
    /// Runs each time gameplay is shown: menu music stops before gameplay music starts, and both
    /// in-app banner sets are reset.
    /// </summary>
    void OnEnable()
    {
        if(SoundCtrl.Instance)
        {
            SoundCtrl.Instance.MenuStop();
            SoundCtrl.Instance.GamePlay();
        }
        if(IAS_Manager.Instance)
        {
            IAS_Manager.Instance.ResetMainBanners();
            IAS_Manager.Instance.ResetBackscreenBanners();
        }
    }

    /// <summary>
    /// Restarts through LevelCtrl, so the restart counter and interstitial logic apply, then plays
    /// the click sound.
    /// </summary>
    public void ResetPressed()
    {
        if(LevelCtrl.Instance)
        {
            LevelCtrl.Instance.RestartCurrentLevel();
        }
        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }

    /// <summary>
    /// Each control has a pressed and a released handler that pass true and false to the same
    /// motorcycle method, so releasing a button ends the action the press began.
    /// </summary>
    public void TorqLeftPressed()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqLeft(true);
        }
    }

    public void TorqLeftReleased()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqLeft(false);
        }
    }
    public void TorqRightPressed()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqRight(true);
        }
    }

    public void TorqRightReleased()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqRight(false);
        }
    }

    public void AcceleratePressed()
    {
        if(Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Accelerate(true);
        }
    }
    public void AcelerateReleased()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Accelerate(false);
        }
    }


    /// <summary>
    /// The same Brake method is called by LevelCtrl when a level is finished.
    /// </summary>
    public void BrakePressed()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Brake(true);
        }
    }
    public void BrakeReleased()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Brake(false);
        }
    }

    /// <summary>
    /// The jump button drives the motorcycle's Ollie method.
    /// </summary>
    public void JumpPressed()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Ollie(true);
        }
    }
    public void JumpReleased()
    {
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Ollie(false);
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
