using System;
using dllWorkPort;

namespace UsbPribors
{
    /// <summary>
    /// Modem number for a channel. `idCanal` uses device codes (3 IP, 2 GSM, 255 PSTN).
    /// </summary>
    public class modemNumm
    {
        public int idKodCanal; //КОД опроса предоставляется Администрацией сети
        public string numm; //Номер телефона (стационарного, IP, GSM)
        public int idCanal;//3-IP 2-GSM 255-PSTN
        public int idCanalDB;//3-IP 2-GSM 255-PSTN
        public int idKodState;//2-абонентCMDA 1-PHS 0-GSM;

        /// <summary>
        /// Setting the code also recomputes `idKodState` from it. The constructor assigns the field
        /// directly and skips this.
        /// </summary>
        public int _idKodCanal { get { return idKodCanal; } set { idKodCanal = value; idKodState = Func.getKodStatePhone(idKodCanal); } }
        public string _numm { get { return numm; } set { numm = value; } }
        public int _idCanal { get { return idCanal; } set { idCanal = value; } }
        /// <summary>
        /// Translates channel codes between device form and database form.
        /// </summary>
        public int _idCanalDB
        {
            get
            {
                // Getter: device 2 gives 3 and device 255 gives 2. Any other value returns the
                // last stored `idCanalDB`.
                switch (idCanal)
                {
                    case 2: idCanalDB = 3; break;
                    case 255: idCanalDB = 2; break; //255-PSTN стационарный =2 
                }
                return idCanalDB;
            }
            set
            {
                // Setter: database 2 gives device 255 and database 3 gives device 2. Other values
                // leave `idCanal` unchanged.
                switch (value)
                {
                    case 2: idCanal = 255; break; //2-PSTN стационарный = 255
                    case 3: idCanal = 2; break;//3-IP
                    default: break;
                }
            }
        }
        public int _idKodState { get { return idKodState; } set { idKodState = value; } }

        public modemNumm() { }
        public modemNumm(int idKodCanal, string numm, int idCanal, int idKodState)
        {
            this.idKodCanal = idKodCanal;
            this.numm = numm;
            this.idCanal = idCanal;//3-IP 2-GSM 255-PSTN
            this.idKodState = idKodState;//2-абонентCMDA 1-PHS 0-GSM;
        }

        public override string ToString()
        {
            return numm;
        }
    }
}
