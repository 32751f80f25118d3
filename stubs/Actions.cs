/*
 * Stand-in for the character model's animation script from its art pack (not this game's own
 * code): each call turns on one of the model's three Animator states and turns the others off.
 */
using UnityEngine;

public class Actions : MonoBehaviour
{
    private Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Stay()
    {
        SetState("Stay");
    }

    public void Walk()
    {
        SetState("Walk");
    }

    public void Run()
    {
        SetState("Run");
    }

    void SetState(string state)
    {
        foreach (string name in new[] { "Stay", "Walk", "Run" })
        {
            animator.SetBool(name, name == state);
        }
    }
}
