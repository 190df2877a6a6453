/*
 * Wraps the Animator on the same object so other code can trigger walking, casting, hit and death
 * animations by parameter name. Start must run first to cache the Animator.
 */
using UnityEngine;

public class ControlScriptNe : MonoBehaviour
{
    private Animator anim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Walk()
    {
        anim.SetBool("Walk", true);
    }

    public void Attack()
    {
        anim.SetTrigger("Cast Spell 02");
    }

    public void Hit()
    {
        anim.SetTrigger("Hit");
    }

    public void Die()
    {
        anim.SetBool("isDeath", true);
    }
}
