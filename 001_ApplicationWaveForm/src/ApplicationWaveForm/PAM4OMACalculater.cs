/*
 * Gives P0 and P3 from one of two sources: the version-2 calculator, which is used by default, or
 * two version-1 results registered by SetVer1Instance. SwitchSourceVersion chooses between them.
 */
using System.Collections.Generic;

namespace ApplicationWaveForm
{
    /// <summary>
    /// PAM4  OMA計算機
    /// </summary>
    public class PAM4OMACalculater
    {
        public PAM4OMACalculater()
        {
            m_OmaVer1 = new Dictionary<Scope.PAM4Level, TotalOuterOMAResultData>();
            m_OmaVer2 = new PAM4OMACalculater_Ver2();
        }

        public void SetVer1Instance(TotalOuterOMAResultData ver1P0, TotalOuterOMAResultData ver1P3)
        {
            // Dictionary.Add throws ArgumentException if this method is called a second time on
            // the same instance, because both keys already exist.
            m_OmaVer1.Add(Scope.PAM4Level.Zero, ver1P0);
            m_OmaVer1.Add(Scope.PAM4Level.Three, ver1P3);
        }

        /// <summary>
        /// P0
        /// </summary>
        public double P0
        {
            get
            {
                if (m_Version == 2)
                {
                    return m_OmaVer2.P0;
                }
                // Any version other than 2 reads the version-1 entries, which throws
                // KeyNotFoundException if SetVer1Instance was never called.
                return m_OmaVer1[Scope.PAM4Level.Zero].Point;
            }
        }

        /// <summary>
        /// P3
        /// </summary>
        public double P3
        {
            get
            {
                if (m_Version == 2)
                {
                    return m_OmaVer2.P3;
                }
                return m_OmaVer1[Scope.PAM4Level.Three].Point;
            }
        }

        /// <summary>
        /// OMAダイアログからVer1かVer2か切り替える
        /// </summary>
        public void SwitchSourceVersion(int version = 2)
        {
            m_Version = version;
        }

        public PAM4OMACalculater_Ver2 Ver2Calculater { get { return m_OmaVer2; } }

        /// <summary>
        /// 表示に使われるのはVer2のみ。
        /// </summary>
        private PAM4OMACalculater_Ver2 m_OmaVer2;

        private Dictionary<Scope.PAM4Level, TotalOuterOMAResultData> m_OmaVer1;

        /// <summary>
        /// Starts at 2, so the version-2 values are used until SwitchSourceVersion picks another
        /// version.
        /// </summary>
        private int m_Version = 2;
    }
}
