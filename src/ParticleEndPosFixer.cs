/*
 * Pulls each particle of the attached ParticleSystem toward a target, which is targetObj's
 * position or target when targetObj is unset, along curve ani late in its life. Every FixedUpdate
 * it reads the particles and, for each one past its delay, recovers a base position by undoing the
 * previous step's blend. It then blends from that base to the target by ani at the current life
 * fraction and zeroes velocity so the system's own motion adds no drift. Awake forces world
 * simulation space so particle positions and the target share coordinates.
 */
using UnityEngine;

public class ParticleEndPosFixer : MonoBehaviour
{
	private ParticleSystem par;
	private ParticleSystem.Particle[] arrPar;
	private Vector3[] pos;
	private int arrCount;

	public GameObject targetObj;
	public Vector3 target;
	private float counter;
	public float timeDelay;
	public AnimationCurve ani;

	void Awake()
	{
		this.par = this.GetComponent<ParticleSystem>();
		// The buffer is sized to maxParticles so one GetParticles call can return every live
		// particle.
		this.arrPar = new ParticleSystem.Particle[par.main.maxParticles];

		ParticleSystem.MainModule mainModule = this.par.main;
		mainModule.simulationSpace = ParticleSystemSimulationSpace.World;
	}

	void Start()
	{
	}

	private bool init;

	void FixedUpdate()
	{
		if (this.par && this.par.isPlaying)
		{
			//得到当前所有粒子
			this.arrCount = this.par.GetParticles(this.arrPar);

			this.pos = new Vector3[this.arrCount];
			//保存粒子位置
			for (int i = 0; i < this.arrCount; i++)
			{
				this.pos[i] = this.arrPar[i].position;
			}

			//修改粒子位置
			this.arrCount = this.par.GetParticles(this.arrPar);
			Vector3 targetPos = (targetObj == null) ? target : targetObj.transform.position;
			for (int i = 0; i < this.arrCount; i++)
			{
				// f is the fraction of (startLifetime - timeDelay) elapsed as of the previous
				// fixed step. For start 2, delay 1, remaining 0.5 and step 0.02, f = 1 - 0.52/1 =
				// 0.48.
				float f = 1 - (this.arrPar[i].remainingLifetime + Time.fixedDeltaTime) / (this.arrPar[i].startLifetime - timeDelay);
				if (f > 0)
				{
					float curvef = ani.Evaluate(f);
					Vector3 particlePos = arrPar[i].position;
					// Solves position = Lerp(base, target, curvef) for base, so the last blend is
					// undone before the new fraction is applied.
					Vector3 basePos = (particlePos - curvef * targetPos) / (1f - curvef);
					this.arrPar[i].position = Vector3.Lerp(basePos, targetPos, ani.Evaluate(1 - this.arrPar[i].remainingLifetime / (this.arrPar[i].startLifetime - timeDelay)));
					this.arrPar[i].angularVelocity = 0;
					this.arrPar[i].velocity = new Vector3(0, 0, 0);
				}
			}

			//更新到当前粒子系统中
			this.par.SetParticles(this.arrPar, this.arrCount);
		}
	}
}
