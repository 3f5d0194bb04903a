/*
 * Declares the callback shapes and event interfaces of the component engine. Action and affair
 * callbacks come in started, finished and squeezed forms, and each receives the object and three
 * uint times (now, begin, end). Only the finished and squeezed forms also carry a delayed flag.
 * Combat formula delegates let crit rate, final damage and recovery be supplied as functions. Each
 * scene and unit interface adds one method to DomeInterface, and that method receives the scene,
 * or the unit together with its scene.
 */
using UnityEngine;

namespace ComponentEngine
{
    public delegate void ActionFinishedCallback(ActionBase action, uint now, uint begin, uint end, bool delayed);

    public delegate void ActionSqueezedCallback(ActionBase action, uint now, uint begin, uint end, bool delayed);

    public delegate void ActionStartedCallback(ActionBase action, uint now, uint begin, uint end);

    /// <summary>
    /// Free has the value 0, so a default-initialised ActorStatus field reads as Free.
    /// </summary>
    public enum ActorStatus
    {
        Free = 0,
        PlayAction = 1,
        PlayHit = 2,
        PlayDeath = 3,
        PlaySpecifiedAnimation = 4,
    }

    public delegate void AffairFinishedCallback(AffairBase affair, uint now, uint begin, uint end, bool delayed);

    public delegate void AffairSqueezedCallback(AffairBase affair, uint now, uint begin, uint end, bool delayed);

    public delegate void AffairStartedCallback(AffairBase affair, uint now, uint begin, uint end);

    public delegate void BulletHitDelegate(BulletHelper bullet_helper, DomeUnitCore actor);

    public delegate float CalcCritRate(int crit, CombatPartComponent target);

    public delegate int CalcFinaDamage(int damage_point, CombatPartComponent attacker, float damage_ori, int defense);

    public delegate int CalcRecovery(int max, int recovery);

    public delegate void ConditionDone();

    public delegate void DomeChangeEvent(bool enter, DomeUnitCore unit);

    /// <summary>
    /// Unlike the other interfaces here, this one does not extend DomeInterface.
    /// </summary>
    public interface DomeMessageFrameEvent
    {
        void Prepack(DomeMessageFrameBase frame_data, object stack_data);
    }

    public interface DomeSceneFixedUpdateEvent : DomeInterface
    {
        void FixedUpdated(DomeSceneCore scene);
    }

    public interface DomeSceneRenderUIEvent : DomeInterface
    {
        void OnGUI(DomeSceneCore scene);
    }

    public interface DomeSceneUpdateEvent : DomeInterface
    {
        void Updated(DomeSceneCore scene);
    }

    public interface DomeUnitAddedEvent : DomeInterface
    {
        void UnitAdded(DomeUnitCore unit, DomeSceneCore unitManager);
    }

    public interface DomeUnitDiedEvent : DomeInterface
    {
        void UnitDied(DomeUnitCore unit, DomeSceneCore unitManager);
    }

    public interface DomeUnitReliveEvent : DomeInterface
    {
        void UnitRelive(DomeUnitCore unit, DomeSceneCore unitManager);
    }

    public interface DomeUnitRemovedEvent : DomeInterface
    {
        void UnitRemoved(DomeUnitCore unit, DomeSceneCore unitManager);
    }
}
