// Engine stand-in: a particle system that keeps its settings (nothing is simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool playOnAwake = true;
        bool playing;
        MinMaxCurve rate = new MinMaxCurve(10f);

        public bool isPlaying { get { return playing; } }
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        void Awake()
        {
            if (playOnAwake)
                playing = true;
        }

        public void Play() { playing = true; }

        /// <summary>
        /// Does nothing here, whereas Unity emits count particles at once.
        /// </summary>
        public void Emit(int count) { }

        public struct MinMaxCurve
        {
            public float constantMax;

            public MinMaxCurve(float constant)
            {
                constantMax = constant;
            }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public MinMaxCurve rateOverTime
            {
                get { return system.rate; }
                set { system.rate = value; }
            }

            public MinMaxCurve rate { get { return system.rate; } }
        }
    }
}
