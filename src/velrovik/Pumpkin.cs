/*
 * A clickable pumpkin monster with three states. Clicking a sleeping pumpkin makes it hop and then
 * wake; clicking an awake one puts it back to sleep. While awake, Update checks the distance to
 * the bag. Within 3 units, a coroutine scares, takes two candies, jumps away, changes the parallax
 * speed, waits, jumps back and sleeps again. The parallax code also calls StartSleeping when it
 * recycles a layer.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace velrovik
{
    public class Pumpkin : SpineHero, IClickable
    {
        public enum State { SLEEP, AWAKE, ATTACK };

        private const float RANGE_FOR_ATTACK = 3f;
        public int normalLayerOrder;
        public int attackLayerOrder;

        private bool isJumping = false;
        private State state;
        private Vector3 defaultPosition;

        ParticleSystem groundGlowParticle;
        ParticleSystem booParticle;
        ParticleSystem zzzParticle;

        protected override void Awake()
        {
            base.Awake();
            state = State.SLEEP;
            commandLaugh = new CommandLaugh(this, "laugh");
            skinNames = new string[3] { "c", "a", "b" };

            defaultPosition = transform.localPosition;
        }

        private void Start()
        {
            // Children 0, 1 and 2 must be the ground glow, boo and zzz particle systems, in that
            // order.
            groundGlowParticle = transform.GetChild(0).GetComponent<ParticleSystem>();
            booParticle = transform.GetChild(1).GetComponent<ParticleSystem>();
            zzzParticle = transform.GetChild(2).GetComponent<ParticleSystem>();

            SetSkin(SkinChanger.GetSkinType(Enums.MonsterType.pumpkin));
        }

        private void Update()
        {
            // Attack switches the state to ATTACK, so this check fires once per awakening.
            if (DgiController.GetInstance().IsEndLevel == false && state == State.AWAKE)
            {
                if (LookForPeppa())
                {
                    Attack();
                }
            }
        }

        public void OnClick()
        {
            if (state == State.SLEEP)
            {
                if (isJumping == false)
                {
                    isJumping = true;
                    // Rises 2 units in 0.25 s and comes back down, 0.5 s in all. isJumping blocks
                    // repeat hops, and the pumpkin wakes only after landing.
                    transform.DOMoveY(transform.position.y + 2f, 0.25f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            print("loop");
                            isJumping = false;
                            AwakePumpkin();
                        });
                }
            }
            else if (state == State.AWAKE)
            {
                // Clicking an awake pumpkin calms it; in ATTACK neither branch runs, so clicks do
                // nothing.
                AudioController.PlaySound("candies");
                zzzParticle.Play();
                StartSleeping();
            }
        }

        public void AwakePumpkin()
        {
            if (state == State.SLEEP)
            {
                StartAwake();
            }
        }

        // ************************************************* STATE_MACHINE_CONTROLLING_MONSTER

        public void StartSleeping()
        {
            // Cancels tweens tagged with this object's name, such as the delayed laugh set in
            // AwakeAndIdle, so a pumpkin put back to sleep within 2 s stays quiet.
            DOTween.Kill(gameObject.name);
            groundGlowParticle.Stop();
            state = State.SLEEP;
            SleepIdle();
        }

        private void StartAwake()
        {
            state = State.AWAKE;
            AwakeAndIdle();
        }

        // ************************************************* ANIMATIONS

        private void SleepIdle()
        {
            ChangeAnim("sleep", true);
        }

        private void AwakeAndIdle()
        {
            AudioController.PlaySound("atention");
            groundGlowParticle.gameObject.SetActive(true);
            groundGlowParticle.Play();
            // The length ChangeAnim returns delays Idle. Idle then runs only if the pumpkin is
            // still awake, so a click back to sleep during the wake-up is not overridden.
            DOVirtual.DelayedCall(ChangeAnim("sleep_up", false), () => { if (state == State.AWAKE) { Idle(); } });
            DOVirtual.DelayedCall(2, () => { AudioController.PlaySound("pumpkin_evil_laugh" + Random.Range(1, 3), 0.5f); }).SetId(gameObject.name);
        }

        private void Attack()
        {
            state = State.ATTACK;
            StartCoroutine(_Attack());
        }

        private float Jump(float offset)
        {
            groundGlowParticle.gameObject.SetActive(false);

            // Example: an animation length of 0.8 gives a 0.4 s rise of 2 units, a 0.4 s fall and
            // a 0.8 s sideways move. Returning 0.81 makes the caller wait until all three finish.
            float duration = SetAnimFollowedByIdle("up");
            float newPosX = transform.localPosition.x + offset;
            float startingY = transform.localPosition.y;

            transform.DOLocalMoveY(startingY + 2f, duration / 2).OnComplete(() => { transform.DOLocalMoveY(startingY, duration / 2); });
            transform.DOLocalMoveX(newPosX, duration);

            return duration + 0.01f;
        }

        IEnumerator _Attack()
        {
            AudioController.PlaySound("boo" + Random.Range(1, 3));
            booParticle.Play();
            DgiController.GetInstance().HippoАffright();
            MouseClickController.SetClicking(false);
            // Clicking stays disabled from the scare through the retreat jumps.
            yield return new WaitForSeconds(Laugh());
            yield return new WaitForSeconds(ChangeAnim("atack", false));

            DgiController.GetInstance().LooseCandy();
            DgiController.GetInstance().LooseCandy();

            AudioController.PlaySound("pumpkin_laught" + Random.Range(1, 3));

            // Three jumps of −3 move it 9 units left; the three +3 jumps after the 8 s wait bring
            // it back.
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(Jump(-3));
            }
            DgiController.GetInstance().SetParalaxSpeed(-1);
            MouseClickController.SetClicking(true);
            yield return new WaitForSeconds(8);

            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(Jump(3));
            }
            // Going back to SLEEP lets a click wake it and start the cycle again.
            StartSleeping();
        }

        // ************************************************* HELPER_METHODS

        public State GetCurrentState()
        {
            return state;
        }

        private bool LookForPeppa()
        {
            // Uses the full 3D distance to the bag position, not only x.
            return Vector3.Distance(transform.position, DgiController.GetInstance().GetBagPosition()) <= RANGE_FOR_ATTACK;
        }
    }
}
