/*
 * Stand-in for the animation script of the zombie model's art package: each call sets the
 * model's Animator trigger.
 */
using UnityEngine;

public class control_script : MonoBehaviour
{
    public void Attack() => GetComponent<Animator>().SetTrigger("Attack");

    public void Death2() => GetComponent<Animator>().SetTrigger("Death2");
}
