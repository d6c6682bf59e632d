/*
 * Runs a background thread that finds a device on one of the system's serial ports and then
 * exchanges packets with it; each packet's length is in its first byte and a checksum is in its
 * last. StartThread launches findPort. While not connected, findPort probes each port at 115200
 * baud with the first packet in _arrConnect. It accepts a port when a valid reply, other than
 * testData, carries the expected command byte. Once connected, findPort calls codeIsConnect on
 * every pass: BildPocket and AddPockInBuffer reassemble incoming packets, the head of the shared
 * queue is sent when isNextCommand allows, and CheckConnectPribor refills an empty queue with the
 * connect packets. Six passes in a row without a whole packet, or one special write packet, set
 * isConnect false, and scanning starts again; every event is raised on the worker thread.
 */
namespace dllWorkPort {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO.Ports;
    using System.IO;
    using System.Threading;
    using Test;
    using System.Collections;
    using writeLogFileDll;
    using SettingPribors = UsbPribors;

    /// <summary>
    /// Use it by starting the worker with StartThread, feeding it through AddPocketRead,
    /// AddPocketWrite and the properties, and ending it with StopThread; handlers run on the worker
    /// thread, so they must do their own locking or marshalling.
    /// </summary>
    public class WorkPort {

        /// <summary>
        /// Delegates
        /// </summary>

        public delegate void DelegateConnect(object source, bool isConnect, string port, byte[] resPockets, string nameThread);

        /// <summary>
        /// isError is true when a port cannot be opened or probed, or when the silence limit or a
        /// special write packet drops the link; it is false when findPort sees isConnect turn
        /// false, or when a probe reply has the wrong command byte.
        /// </summary>
        public delegate void DelegateDisConnect(object source, bool isConnect, bool isError);

        public delegate void DelegateEndBuffer(object source);

        public delegate void DelegateEndFor(object source);

        public delegate void DelegateGetPocket(object source, byte[] resPockets, bool isConnect);

        public delegate void DelegateLastPocket(object source);

        public delegate void DelegateNoTest(object source, bool isConnect);

        public delegate void DelegatePortNoPribor(object source);

        public delegate void DelegateTest(object source, bool isConnect);

        public delegate void DelegateWritePocket(object source, byte[] resPockets);

        /// <summary>
        /// Events
        /// </summary>
        public event DelegateWritePocket WritePocket;

        /// <summary>
        /// Raised from AnalizPocket for each reassembled packet whose last byte equals its
        /// checksum.
        /// </summary>
        public event DelegateGetPocket GetPocket;

        public event DelegateLastPocket LastPocket;

        /// <summary>
        /// Raised after a successful probe, once port, isConnect and the test-packet flag have
        /// already been set.
        /// </summary>
        public event DelegateConnect Connect;

        public event DelegateDisConnect DisConnect;

        public event DelegateTest workTest;

        public event DelegateNoTest workNoTest;

        /// <summary>
        /// Raised when a probed port opened but returned no bytes within the 100 ms wait; the port
        /// stays eligible for the next scan.
        /// </summary>
        public event DelegatePortNoPribor PortNoPribor;

        /// <summary>
        /// Raised after BildPocket has taken every whole packet out of a read that was not empty.
        /// </summary>
        public event DelegateEndBuffer EndBuffer;

        /// <summary>
        /// Raised after each scan over the port names while disconnected, whether or not a device
        /// was found.
        /// </summary>
        public event DelegateEndFor EndFor;

        /// <summary>
        /// Properties
        /// </summary>
        public bool _isCropD {
            // When true, AddPockInBuffer strips all leading 0x44 bytes from the reassembly buffer
            // before it reads a length: for 44 44 05 ..., both 0x44 bytes are removed and the
            // length is read from 05.
            get;
            set;
        }

        public string _port {
            // Name of the port whose probe reply was accepted; it keeps that value after a
            // disconnect, and isPortInSystem compares it with the current port list.
            get { return port; }
        }

        public bool _isIgnore {
            // While true, findPort closes the port and holds isConnect false on every pass instead
            // of probing or exchanging. The DisConnect for that drop fires only after the flag is
            // cleared, when the next pass sees isConnect differ from oldIsConnect.
            set { this.isIgnore = value; }
        }

        public bool _isIgnoreEmptyBuff {
            // When true, passes without a whole packet no longer count toward the six-pass silence
            // limit in codeIsConnect, so quiet periods do not drop the link.
            set { this.isIgnoreEmptyBuff = value; }
        }

        public StreamWriter _sw {
            get;
            set;
        }

        /// <summary>
        /// The default queue is a synchronized wrapper because callers enqueue while the worker
        /// thread peeks, clears and dequeues; a queue assigned here is used exactly as given.
        /// </summary>
        public Queue _queue {
            get { return this.queue; }
            set { this.queue = value; }
        }

        /// <summary>
        /// iteratopPorts sends only element 0 when probing, so at least one packet must be present
        /// before StartThread; CheckConnectPribor queues a copy of every element.
        /// </summary>
        public List<Byte[]> _arrConnect {
            get { return this.arrConnect; }
            set { this.arrConnect = value; }
        }

        public Boolean _isExit {
            get;
            set;
        }

        /// <summary>
        /// Selects the send rule in codeIsConnect: GranitAuto sends only after the last parsed
        /// packet equalled testData, and the GranitNew types empty the reassembly buffer before
        /// each send.
        /// </summary>
        public enumTypePribor _typePribor {
            get { return this.typePribor; }
            set { this.typePribor = value; }
        }

        public Int32 _countQueue {
            get { return this.queue.Count; }
        }

        /// <summary>
        /// Delay after queueing the test packets. codeIsConnect overwrites it with 100 after a pass
        /// without a whole packet and with 1000 after one with data; a successful probe also sets
        /// 1000.
        /// </summary>
        public int _timeTextPocket {
            get { return this.timeTextPocket; }
            set { this.timeTextPocket = value; }
        }

        /// <summary>
        /// A probe reply is accepted when its byte at index 2 equals this value or 0x23.
        /// </summary>
        public Int32 _verifBitCMD {
            set {
                this.verifBitCMD = value;
            }
        }
        public Int32 _verifBitNummPockets {
            set { this.verifBitNummPockets = value; }
        }
        public Int32 _verifLengthPocket {
            set { this.verifLengthPocket = value; }
        }
        public Boolean _isConnect {
            get { return this.isConnect; }
            set { this.isConnect = value; }
        }

        #region Методы

        /// <summary>
        /// Each call creates a new thread. _isExit is not cleared here, so after StopThread the new
        /// thread returns on its first check unless _isExit is set false first.
        /// </summary>
        public void StartThread() {
            tr = new Thread(findPort);
            tr.Name = "findPort";
            tr.Start();
        }

        private void sPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e) {
            writeLogFile.write("<<>> |  | sPort_ErrorReceived");
        }

        private void sPort_DataReceived(object sender, SerialDataReceivedEventArgs e) {
        }

        /// <summary>
        /// The worker reads _isExit only at the top of each pass, so Join can wait through the 1 s
        /// scan pause or the waits of up to 5 s in codeIsConnect.
        /// </summary>
        public void StopThread() {
            if(sPort != null) {
                closePort();
            }
            if(tr != null) {
                _isExit = true;
                tr.Join();
                tr = null;
            }
        }

        /// <summary>
        /// Needs a thread from StartThread; tr is null before it and after StopThread.
        /// </summary>
        public void PauseThread() {
            tr.Suspend();
        }

        public void StartAfterPauseThread() {
            tr.Resume();
        }

        /// <summary>
        /// While the flag is set, codeIsConnect refills an empty queue with the connect packets; a
        /// successful probe sets it again.
        /// </summary>
        public bool isTestPockets() {
            return this.isTestPocket;
        }

        public void onTestPockets() {
            this.isTestPocket = true;
        }

        public void offTestPockets() {
            this.isTestPocket = false;
        }

        /// <summary>
        /// Both methods only enqueue; the worker sends the head once isNextCommand allows it, and
        /// only while connected.
        /// </summary>
        public void AddPocketRead(int numm) {
            queue.Enqueue(new sendQueryPocket(numm));
        }

        public void AddPocketWrite(byte[] DataST) {
            queue.Enqueue(new sendDataPocket(DataST));
        }

        /// <summary>
        /// Проверка на связь со стоком
        /// </summary>
        private bool CheckConnectPribor() {
            #region
            if(workTest != null) {
                workTest(this, this.isConnect);
            }
            // Clearing first drops any packets still waiting, so each test cycle holds only the
            // connect packets.
            queue.Clear();
            Byte[] pos = new Byte[] { };

            // Copies each packet before queueing, so a change to a queued array cannot reach the
            // array kept in arrConnect.
            foreach(Byte[] y in arrConnect) {
                pos = new Byte[y.Length];
                Array.Copy(y, 0, pos, 0, y.Length);
                AddPocketWrite(pos);
            }
            // Setting isNextCommand lets the next pass send the first test packet without waiting
            // for a reply; codeIsConnect ignores the return value.
            isNextCommand = true;
            return false;
            #endregion
        }

        private void closePort() {
            try {
                if(sPort != null) {
                    // Disposal and clearing happen only when validProgramm.isValidPort accepts the
                    // name; otherwise sPort and the queue stay as they are.
                    if(validProgramm.isValidPort(sPort.PortName)) {
                        queue.Clear();
                        sPort.Dispose();
                        sPort = null;
                    }
                }
            } catch(Exception ex) {
                writeLogFile.write("Exception closePort()");
                writeLogFile.writeException(ex);
            }
        }

        /// <summary>
        /// Compares the name stored in port, which stays empty until the first successful probe,
        /// with the names the system reports now.
        /// </summary>
        public bool isPortInSystem() {
            String[] ports = SerialPort.GetPortNames();
            foreach(String gp in ports) {
                if(gp == this._port) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Проанализировать ответы устройств и найти подключенные
        /// </summary>
        private void findPort() {
            try {
                // A packet equal to testData is handled apart from other packets: it sets
                // isLastTestPock and never counts as a probe answer. Its first byte 0x84 masks to
                // 4, which matches its length.
                testData = new byte[4];
                testData[0] = 0x84;
                testData[1] = 0xff;
                testData[2] = 0x64;
                testData[3] = 0x18;

                while(true) {
                    // Apart from this check, the loop ends only through an exception outside the
                    // per-port catch, which is logged and ends the thread.
                    if(this._isExit) { return; }
                    Thread.Sleep(5);
                    if(!isIgnore) {
                        // DisConnect fires once per drop, on the first pass where isConnect is
                        // false after having been true, and not on each pass while disconnected.
                        if((isConnect != oldIsConnect) && !isConnect) {
                            if(DisConnect != null) {
                                DisConnect(this, isConnect, false);
                            }

                        }
                        oldIsConnect = isConnect;
                        if(!isConnect) {

                            // Probing runs at 115200 baud on every scan; the 38400 field default
                            // is replaced before the first probe.
                            BaudRate = 115200;
                            Thread.Sleep(5);
                            var ts = SerialPort.GetPortNames();
                            // listPorts keeps one entry per name ever seen: new names enter with
                            // both flags false, names gone from the system get _isDel set and
                            // _isError cleared, and names present again get _isDel cleared.
                            foreach(string y in ts) {
                                PortEnabled ep = listPorts.Find(r => r._namePort == y);
                                if(ep == null) {
                                    listPorts.Add(new PortEnabled(y, false, false));
                                }
                            }
                            foreach(PortEnabled y in listPorts) {
                                if(!ts.Contains(y._namePort)) {
                                    y._isDel = true;
                                    y._isError = false;
                                } else {
                                    y._isDel = false;
                                }
                            }
                            Thread.Sleep(1000);
                            // The scan stops at the first port that connects. An exception from
                            // one port is logged and reported with isError true, and the scan
                            // moves on to the next name.
                            foreach(string y in ts) {
                                if(isConnect) { break; }
                                writeLogFile.write("Поиск порта " + y);
                                try {
                                    iteratopPorts(y);
                                } catch(Exception ex) {
                                    writeLogFile.writeException(ex);
                                    if(DisConnect != null) {
                                        DisConnect(this, isConnect, true);
                                    }
                                }
                            }
                            if(EndFor != null) {
                                EndFor(this);
                            }
                        } else {

                            // Each connected pass runs one read-and-send step; when codeIsConnect
                            // sets isConnect false, the next pass goes back to scanning.
                            codeIsConnect();
                        }
                    } else {
                        closePort();
                        isConnect = false;
                    }
                }
            } catch(Exception ex) {
                writeLogFile.writeException(ex);
            }
        }

        private void iteratopPorts(string s) {
            // Names not in listPorts, or flagged as error or as removed, are skipped without being
            // opened.
            PortEnabled pr = listPorts.Find(r => r._namePort == s);
            if(pr == null) { return; }
            if(pr._isError == true) { return; }
            if(pr._isDel == true) { return; }
            counterIterator++;
            // Any port left from an earlier probe is disposed first, so at most one SerialPortIo
            // is held at a time.
            if(sPort != null) {
                sPort.Dispose();
                sPort = null;
            }
            try {
                // A failed open is logged and the port is skipped without raising DisConnect.
                sPort = new SerialPortIo(new SerialPortConfig(s, BaudRate, 8, 0x3f, Parity.None, false, false, 1));
            } catch(Exception ex) {
                writeLogFile.writeException(ex);
                return;
            }
            if(sPort.IsOpen) {
                Byte[] bMass;
                // Sends a copy of the first connect packet, waits 100 ms and reads whatever has
                // arrived; a reply that comes later is not seen by this probe.
                Byte[] arr = new Byte[_arrConnect[0].Length];
                Array.Copy(_arrConnect[0], 0, arr, 0, _arrConnect[0].Length);
                if(validProgramm.isValidPort(sPort.PortName)) {
                    if(sPort != null) {
                        if(sPort.IsOpen) {
                            sPort.Write(arr, 0, arr.Length);
                        }
                    }
                }
                Thread.Sleep(100);
                bMass = new byte[sPort.BytesToRead];
                if(validProgramm.isValidPort(sPort.PortName)) {
                    if(sPort != null) {
                        if(sPort.IsOpen) {
                            try {
                                sPort.Read(bMass, 0, sPort.BytesToRead);
                            } catch {
                                sPort.Dispose();
                                sPort = null;
                                return;
                            }
                        }
                    }
                }
                // Splits the reply into packets: the first byte masked with 0x7F gives the total
                // length, counting that byte and the checksum in the last position. For a reply
                // 0x85 a b c s, countByte is 5, and the packet is checked when indD reaches 5.
                Int32 indD = 0;
                if(bMass.Length != 0) {
                    foreach(byte b in bMass) {
                        if(indD == 0) {
                            countByte = b & mask;
                            tempPock = new Byte[countByte];
                            tempPock[0] = b;
                        } else {
                            tempPock[indD] = b;
                        }
                        indD++;
                        if(indD == countByte && indD != 0 && SettingPribors.Func.calcCheckSumm(tempPock) == tempPock[tempPock.Length - 1]) {
                            countByte = 0;
                            indD = 0;
                            // A packet equal to testData only sets isLastTestPock; any other valid
                            // packet decides the probe by its command byte at index 2.
                            if(!SettingPribors.Func.comparArr(testData, tempPock)) {
                                isLastTestPock = false;
                                if(tempPock[2] == verifBitCMD || tempPock[2] == 0x23) {
                                    // On acceptance, the test-packet cycle is switched on and the
                                    // silence counter reset, so the first codeIsConnect pass that
                                    // finds the queue empty queues the connect packets.
                                    this._timeTextPocket = 1000;
                                    port = s;
                                    isConnect = true;
                                    this.onTestPockets();
                                    counterIsConnect = 0;
                                    OldPort = s;
                                    // The return happens only when Connect has a handler; without
                                    // one, parsing goes on over the remaining bytes.
                                    if(Connect != null) { Connect(this, isConnect, port, tempPock, "wp"); return; }
                                } else {
                                    if(DisConnect != null) { DisConnect(this, isConnect, false); }
                                }
                            } else {
                                isLastTestPock = true;
                            }
                        }
                    }
                } else {
                    if(PortNoPribor != null) { PortNoPribor(this); return; };
                }
            } else {
                if(DisConnect != null) {
                    DisConnect(this, isConnect, true);
                }
            }
        }

        private void codeIsConnect() {
            // BildPocket returns the length of the last whole packet it took, so 0 means no whole
            // packet arrived, even when some bytes did.
            int countP = BildPocket();
            // Each such pass raises counterIsConnect (unless _isIgnoreEmptyBuff is set) and
            // shortens the test-packet delay to 100 ms; any packet resets all the counters.
            if(countP == 0) {
                if(!isIgnoreEmptyBuff) {
                    counterIsConnect++;
                }
                counterNCmd++;
                _timeTextPocket = 100;
                Thread.Sleep(50);
            } else {
                _timeTextPocket = 1000;
                countAttempt = 0;
                counterIsConnect = 0;
                counterNCmd = 0;
            }
            // The head is only peeked; this method removes it only in the 0x2c/0x00/0x03 write
            // case below.
            if(queue.Count != 0 && isNextCommand) {
                actionRW = ((ObjPockets)queue.Peek()).action;
                try {
                    Thread.Sleep(15);
                    // Fixed waits are chosen by packet bytes: 1 s before sending when byte 5 is 55
                    // and byte 8 is 1, 2 s after a write of 0x2c at index 2 with 00 01 at indexes
                    // 5 and 6, 500 ms when byte 5 is 0x26, and 5 s after 0x2c with 00 04 09 at
                    // indexes 5 to 7.
                    if(((ObjPockets)queue.Peek()).pocket.Length >= 9) {
                        if(((ObjPockets)queue.Peek()).pocket[5] == 55 && ((ObjPockets)queue.Peek()).pocket[8] == 1) {
                            Thread.Sleep(1000);
                        }
                    }
                    string log = "";
                    for(int y = 0; y < ((ObjPockets)queue.Peek()).pocket.Length; y++) {
                        log += ((ObjPockets)queue.Peek()).pocket[y].ToString("X2") + " ";
                    }
                    writeLogFile.write("-->> |  | " + log);
                    switch(typePribor) {
                        // GranitAuto sends only when the last parsed packet equalled testData;
                        // otherwise the head stays queued, but isNextCommand is still cleared
                        // below.
                        case enumTypePribor.GranitAuto:
                            if(isLastTestPock) {
                                ((ObjPockets)queue.Peek()).ExecuteSend(sPort);
                            }
                            break;
                        // The GranitNew types drop any partly reassembled bytes before sending, so
                        // the reply is parsed from a fresh buffer.
                        case enumTypePribor.GranitNewAuto:
                        case enumTypePribor.GranitNewLav:
                            bufferPock = new Byte[] { };
                            ((ObjPockets)queue.Peek()).ExecuteSend(sPort);
                            if(actionRW == "write" && ((ObjPockets)queue.Peek()).pocket[2] == 0x2c && ((ObjPockets)queue.Peek()).pocket[5] == 0x00 && ((ObjPockets)queue.Peek()).pocket[6] == 0x01) {
                                Thread.Sleep(2000);
                            }
                            break;
                        default:
                            ((ObjPockets)queue.Peek()).ExecuteSend(sPort);
                            if(actionRW == "write" && ((ObjPockets)queue.Peek()).pocket[2] == 0x2c && ((ObjPockets)queue.Peek()).pocket[5] == 0x00 && ((ObjPockets)queue.Peek()).pocket[6] == 0x01) {
                                Thread.Sleep(2000);
                            }
                            break;
                    }
                    // This guard checks a length of at least 6 before reading index 5.
                    if(((ObjPockets)queue.Peek()).pocket.Length >= 6) {
                        if(((ObjPockets)queue.Peek()).pocket[5] == 0x26) {
                            Thread.Sleep(500);
                        }
                    }
                    if(WritePocket != null) {
                        WritePocket(this, ((ObjPockets)queue.Peek()).pocket);
                    }
                    // Clearing isNextCommand blocks further sends until a packet is received,
                    // CheckConnectPribor runs, or the empty-read count in BildPocket releases it.
                    isNextCommand = false;
                    isTestPock = false;
                    if(((ObjPockets)queue.Peek()).pocket.Length >= 6) {
                        currentPokcet = ((ObjPockets)queue.Peek()).pocket[5];
                    }

                    if(((ObjPockets)queue.Peek()).pocket.Length >= 8 && ((ObjPockets)queue.Peek()).pocket[2] == 0x2c && ((ObjPockets)queue.Peek()).pocket[5] == 0x00 && ((ObjPockets)queue.Peek()).pocket[6] == 0x04 && ((ObjPockets)queue.Peek()).pocket[7] == 0x09) {
                        Thread.Sleep(5000);
                    }
                    // A write whose bytes 2, 5 and 6 are 0x2c, 0x00 and 0x03 is removed and ends
                    // the connection at once, reported with isError true.
                    if(actionRW == "write" && ((ObjPockets)queue.Peek()).pocket[2] == 0x2c && ((ObjPockets)queue.Peek()).pocket[5] == 0x00 && ((ObjPockets)queue.Peek()).pocket[6] == 0x03) {
                        queue.Dequeue();
                        action = "";
                        isConnect = false;
                        bufferPock = new Byte[] { };
                        if(DisConnect != null) {
                            DisConnect(this, isConnect, true);
                        }
                    }
                    //Таймаут
                    if(counterIsConnect >= 30) {
                        bufferPock = new Byte[] { };
                        isConnect = false;
                        counterIsConnect = 0;
                        if(DisConnect != null) {
                            DisConnect(this, isConnect, true);
                        }
                    }

                } catch(Exception ex) {
                    writeLogFile.writeException(ex);
                }
            } else if(queue.Count == 0) {
                isNextCommand = false;
            }
            // Six passes in a row without a whole packet (counterIsConnect going from 1 to 6) drop
            // the link. On its next pass, findPort raises DisConnect a second time, with isError
            // false, because oldIsConnect still holds true.
            if(counterIsConnect > 5) {
                isConnect = false;
                counterIsConnect = 0;
                bufferPock = new Byte[] { };
                if(DisConnect != null) {
                    DisConnect(this, isConnect, true);
                }
            }
            // With test packets on, an empty queue is refilled with the connect packets, and the
            // worker then sleeps for _timeTextPocket: 100 ms after a pass without a packet, 1000
            // ms after one with data.
            if(isTestPocket) {
                if(queue.Count == 0) {
                    CheckConnectPribor();
                    Thread.Sleep(_timeTextPocket);
                }
            }
        }

        private Int32 BildPocket() {
            int j = 0;
            try {
                int bty = 0;
                Byte[] bDataUSARTmass;
                // The array is sized before the 10 ms wait, so bytes arriving during the wait stay
                // in the driver for the next call. If sPort is null, this line throws; the catch
                // logs it and 0 is returned, which codeIsConnect counts as an empty pass.
                bDataUSARTmass = new Byte[sPort.BytesToRead];
                if(validProgramm.isValidPort(sPort.PortName)) {
                    if(sPort != null) {
                        if(sPort.IsOpen) {
                            try {
                                Thread.Sleep(10);
                                bty = sPort.Read(bDataUSARTmass, 0, bDataUSARTmass.Length);
                            } catch(Exception exp) {
                                writeLogFile.writeException(exp);
                                sPort.Dispose();
                                sPort = null;
                            }
                        }
                    }
                }

                writeLogFile.write("Буффер: " + BitConverter.ToString(bDataUSARTmass, 0));
                if(bty == 0) {
                    writeLogFile.write("<<>> |  | ----------<!>-<!>-<!>---Буффер пуст---<!>-<!>-<!>----------");
                }
                if(bty != 0) {
                    Byte[] pock;
                    // After the first pass the input is set to empty, so later passes only drain
                    // what is already in bufferPock, until no whole packet is left in it.
                    while((pock = AddPockInBuffer(bDataUSARTmass)).Length > 0) {
                        bDataUSARTmass = new Byte[] { };
                        // isLastTestPock reflects only the last packet taken from this read.
                        if(SettingPribors.Func.comparArr(pock, testData)) {
                            isLastTestPock = true;
                        } else {
                            isLastTestPock = false;
                        }
                        isNextCommand = true;
                        isTestPock = false;
                        j = pock.Length;
                        string log = "";
                        for(int y = 0; y < pock.Length; y++) {
                            log += pock[y].ToString("X2") + " ";
                        }

                        writeLogFile.write("<<++ |  | " + sPort.BytesToRead + " | " + log);

                        AnalizPocket(pock);
                    }
                    if(EndBuffer != null) {
                        EndBuffer(this);
                    }
                } else {
                    // codeIsConnect also raises counterNCmd on each pass without a packet, so it
                    // climbs by 2 per empty read (2, 4, 6); on the fourth empty read in a row this
                    // check passes and isNextCommand is forced true.
                    if(counterNCmd > 5) {
                        isNextCommand = true;
                        counterNCmd = 0;
                    }
                    counterNCmd++;
                }
            } catch(Exception exp) {
                ind = 0;
                writeLogFile.writeException(exp);
            }
            return j;
        }

        /// <summary>
        /// Returns true when every byte is 0x44, and also for an empty array.
        /// </summary>
        private bool checkLoadByte(Byte[] barr) {
            foreach(Byte r in barr) {
                if(r != 0x44) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Поиск в буффере пакет
        /// </summary>
        /// <param name="pock"></param>
        /// <returns></returns>
        private Byte[] AddPockInBuffer(Byte[] pock) {
            Byte[] _p = new Byte[] { };
            // The test reduces to this: either the new bytes or the leftover buffer is not empty;
            // when both are empty, nothing changes and an empty array is returned.
            if((pock.Length != 0) || (pock.Length + bufferPock.Length != 0)) {
                int s1 = bufferPock.Length;
                Byte[] buf1 = new Byte[s1];
                Array.Copy(bufferPock, 0, buf1, 0, buf1.Length);
                // A read that begins like a 5-byte or 4-byte packet with 0x23 at index 2 replaces
                // the buffer instead of being appended, so any leftover bytes are discarded.
                if((pock.Length > 5) && (pock[0] == 0x5) && (pock[2] == 0x23)) {
                    bufferPock = new byte[pock.Length];
                    Array.Copy(pock, 0, bufferPock, 0, pock.Length);
                } else if((pock.Length > 4) && (pock[0] == 0x4) && (pock[2] == 0x23)) {
                    bufferPock = new byte[pock.Length];
                    Array.Copy(pock, 0, bufferPock, 0, pock.Length);
                } else {
                    // Otherwise the new bytes go after the leftover bytes, which keeps a packet
                    // split over several reads together.
                    bufferPock = new Byte[s1 + pock.Length];
                    Array.Copy(buf1, 0, bufferPock, 0, buf1.Length);
                    Array.Copy(pock, 0, bufferPock, s1, pock.Length);
                    s1 = bufferPock.Length;
                }
                if(bufferPock.Length == 0) { return new Byte[] { }; }
                try {
                    #region Обрезаем буфер сначала
                    if(bufferPock.Length > 0) {
                        if(bufferPock[0] == 0x44 && (_isCropD)) {
                            Int32 l = 0;
                            foreach(Byte b in bufferPock) {
                                if(b == 0x44) { l++; } else { break; }
                            }
                            if(l != 0) {
                                Byte[] buf3 = new Byte[bufferPock.Length - l];
                                Array.Copy(bufferPock, l, buf3, 0, buf3.Length);
                                bufferPock = new Byte[buf3.Length];
                                Array.Copy(buf3, 0, bufferPock, 0, buf3.Length);
                            }
                        }
                    }
                    if(bufferPock.Length == 0) { return new Byte[] { }; }
                    #endregion

                    int t2 = 0;
                    // The low 7 bits of the first byte give the packet length; when that length
                    // does not yet fit in the buffer, the else branch waits for more bytes. For
                    // the buffer 04 a b s 05 ..., bytePock is 4 and buf2 gets 04 a b s.
                    if((bufferPock[0] & mask) <= bufferPock.Length) {
                        Console.WriteLine("0");
                        s1 = bufferPock.Length;
                        counterRepeatPock = 0;
                        int bytePock = bufferPock[0] & mask;
                        Byte[] buf2 = new Byte[bytePock];
                        Console.WriteLine("1");
                        if(bufferPock.Length >= bytePock) {
                            Array.Copy(bufferPock, 0, buf2, 0, bytePock);
                            Byte srvP1 = SettingPribors.Func.calcCheckSumm(buf2);
                            bool isNextCycle = false;
                            if(bytePock > 0) {
                                if(srvP1 != bufferPock[bytePock - 1]) {
                                    isNextCycle = false;
                                } else {
                                    isNextCycle = true;
                                }
                            } else {
                                isNextCycle = false;
                            }
                            Console.WriteLine("2");
                            // On a checksum mismatch, this loop runs with t2 fixed at 0, so for a
                            // non-zero length it leaves bufferPock as it is and marks the
                            // candidate to be returned; AnalizPocket then checks the checksum
                            // again.
                            if(!isNextCycle) {
                                for(int g = 0; g < bufferPock.Length; g++) {
                                    Console.WriteLine("3");
                                    Int32 byteBP = bufferPock[t2] & mask;
                                    Array.Copy(bufferPock, t2, buf2, 0, byteBP);
                                    SettingPribors.Func.calcCheckSumm(buf2);
                                    Console.WriteLine("4");
                                    if(byteBP > 0 && srvP1 != bufferPock[byteBP - 1 + t2]) {
                                        Console.WriteLine("5");
                                        Byte[] buf4 = new Byte[s1 - (t2)];
                                        Array.Copy(bufferPock, t2, buf4, 0, buf4.Length);
                                        Console.WriteLine("6");
                                        bufferPock = new Byte[buf4.Length];
                                        Array.Copy(buf4, 0, bufferPock, 0, buf4.Length);
                                        Console.WriteLine("7");
                                        isNextCycle = true;
                                        break;
                                    }
                                }
                            }
                            Console.WriteLine("8");
                            if(!isNextCycle) {
                                bufferPock = new Byte[0];
                                return new Byte[] { };
                            }
                            Console.WriteLine("9");
                            // The packet is copied out and cut from the front of the buffer; any
                            // bytes after it stay for the next call, which BildPocket makes with
                            // empty input.
                            _p = new Byte[buf2.Length];
                            Array.Copy(buf2, 0, _p, 0, buf2.Length);
                            Console.WriteLine("10");
                            if((s1 - buf2.Length) >= 0) {
                                Console.WriteLine("11");
                                var buf3 = new Byte[s1 - buf2.Length];
                                Array.Copy(bufferPock, buf2.Length, buf3, 0, buf3.Length);
                                Console.WriteLine("12");
                                bufferPock = new Byte[s1 - buf2.Length];
                                Array.Copy(buf3, 0, bufferPock, 0, buf3.Length);
                                Console.WriteLine("13");
                            }
                            return _p;
                        }
                        return new Byte[] { };
                    } else {
                        // A partial packet is kept across calls. On the seventh call in a row that
                        // still finds it incomplete (counterRepeatPock has reached 6), the buffer
                        // is dropped, so a bad length byte cannot block reassembly for good.
                        if(counterRepeatPock > 5) {
                            counterRepeatPock = 0;
                            bufferPock = new Byte[] { };
                        } else {
                            counterRepeatPock++;
                        }
                    }
                } catch { }
            }
            return _p;
        }

        private void AnalizPocket(Byte[] bt) {
            // bt is never empty here, because BildPocket stops on an empty result; a failed
            // checksum only sets isNextCommand, and no event is raised.
            if(SettingPribors.Func.calcCheckSumm(bt) == bt[bt.Length - 1]) {
                if(GetPocket != null) {
                    GetPocket(this, bt, isConnect);
                }
                isNextCommand = true;
                isTestPock = true;
                // LastPocket signals that a valid packet arrived when nothing was left to send.
                if(queue.Count == 0) {
                    if(LastPocket != null) {
                        LastPocket(this);
                    }
                }
            } else {
                isNextCommand = true;
            }
        }

        #endregion

        #region Узел переменных

        /// <summary>
        /// Закрытые переменные
        /// </summary>
        private Queue queue = Queue.Synchronized(new Queue());

        private bool isIgnore;

        private bool isIgnoreEmptyBuff;

        //---------------------------------------------
        private Thread tr = null;

        /// <summary>
        /// Null whenever no port is held; iteratopPorts replaces it on each probe, and the error
        /// paths dispose and clear it.
        /// </summary>
        private SerialPortIo sPort;

        private Byte[] resPockets;

        /// <summary>
        /// Bytes received but not yet taken as whole packets; emptied when the link drops and
        /// before each GranitNew send.
        /// </summary>
        private Byte[] bufferPock = new Byte[] { };

        private string port = "";

        /// <summary>
        /// Written by the worker and by callers through _isConnect; it decides whether findPort
        /// scans or exchanges.
        /// </summary>
        private bool isConnect;

        /// <summary>
        /// Gate for sending the queue head: set by received packets, by CheckConnectPribor and by
        /// the empty-read release, and cleared after each send.
        /// </summary>
        private bool isNextCommand;

        private int currentPokcet;

        private int countAttempt;

        private int counterIsConnect;

        private string actionRW = "";

        private string action = "";

        /// <summary>
        /// The top bit of the first byte is not part of the length: 0x85 &amp; 0x7F gives 5.
        /// </summary>
        private int mask = 0x7F;

        private int ind;

        private int countError;

        private byte[] pocketNull = new byte[] { };

        private Byte[] tempPock;

        private int countByte;

        private int countCMDforPercent;

        private bool isErrorSettingsRR;

        private int verifBitCMD;

        private int verifBitNummPockets;

        private int verifLengthPocket;

        private List<Byte[]> arrConnect = new List<Byte[]>();

        private enumTypePribor typePribor;

        private bool isTestPocket = true;

        private int timeTextPocket = 1000;

        private bool isTestPock = true;

        private int BaudRate = 38400;

        private DateTime dt = new DateTime();

        private string OldPort = "";

        /// <summary>
        /// Value of isConnect at the previous findPort pass, used to raise DisConnect once per
        /// drop.
        /// </summary>
        private bool oldIsConnect;

        List<PortEnabled> listPorts = new List<PortEnabled>();

        private byte[] testData;

        /// <summary>
        /// Counts passes without a packet; BildPocket uses it to release isNextCommand, and data
        /// resets it.
        /// </summary>
        private int counterNCmd;

        private int komandSendPort;

        /// <summary>
        /// True when the last parsed packet equalled testData; GranitAuto sends only while it is
        /// set.
        /// </summary>
        private bool isLastTestPock;

        private System.Int32 counterIterator;

        /// <summary>
        /// Number of consecutive calls in which the buffer held only part of a packet; reset
        /// whenever a length fits.
        /// </summary>
        private Int32 counterRepeatPock;
        #endregion

    }
}
