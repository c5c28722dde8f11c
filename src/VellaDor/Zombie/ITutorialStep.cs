/*
 * Contract for a tutorial step identified by name, with Start and Finished calls.
 */
namespace VellaDor.Zombie
{
    public interface ITutorialStep
    {
        TutorialStepName StepName { get; }
        void Finished();
        void Start();
    }
}
