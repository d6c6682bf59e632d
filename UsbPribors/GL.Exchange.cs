/*
 * Builds this device's USB exchange packets and drives its navigation menu. fillQueue turns an
 * action name into an ordered run of fillQueueWriteEntity or fillQueueReadEntity steps. Those
 * steps build fixed packets, or ranges of 16-byte records addressed by 1-based index through
 * jointPocketsWrite and jointPocketsRead, and hand every packet to
 * MetaDataProgramm.wp.AddPocketWrite in call order. Hardware that Func.compareVers reports as
 * newer gets several records per packet, capped by maxCountPock. createButtons adds tagged link
 * labels that enabledButtonMenu later finds by tag and shows or hides from the connection state,
 * pocketNull bytes 13 and 14 and the auto-update mode, while loadObjToPart links partitions to
 * database objects.
 */
namespace UsbPribors
{
    using dllWorkHDD;
    using dllWorkPort;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    public partial class GL : PriborAuto
    {
        public override void createArrTypeKey()
        {
        }

        /// <summary>
        /// Fills _nummObject, _idObject and _kodPart of partitions already in _arrPartition from
        /// the integration database; it runs only when MetaDataProgramm.isDBRaldador is set and a
        /// device id is known (_idPribor not -1), and it never creates partitions.
        /// </summary>
        public override void loadObjToPart()
        {
            if (MetaDataProgramm.isDBRaldador && (this._idPribor != -1))
            {
                // Selects the non-deleted partitions of this device together with their object
                // numbers; if SelectDb returns null, the loop condition below stops before the
                // first row.
                DataView dvRowObj = Func.SelectDb(DBConnectionManager.connIntegr, "select РАЗДЕЛ.КОД_РАЗДЕЛА as idPart, РАЗДЕЛ.КОД_ОБЪЕКТА as idObj, РАЗДЕЛ.НОМЕР_РАЗДЕЛА as nummPart, ОБЪЕКТ.НОМЕР_ОБЪЕКТА as nummObj from РАЗДЕЛ left join ОБЪЕКТ on РАЗДЕЛ.КОД_ОБЪЕКТА = ОБЪЕКТ.КОД_ОБЪЕКТА where РАЗДЕЛ.УДАЛЕН = false and РАЗДЕЛ.КОД_ПРИБОРА = " + this._idPribor);
                // Every row is used that links to an object; a partition with idObj 0 stays
                // unlinked.
                for (int i = 0; (dvRowObj != null) && (i < dvRowObj.Count); i++)
                {
                    if (Convert.ToInt32(dvRowObj[i]["idObj"].ToString()) == 0)
                        continue;
                    // Find returns null if no partition has this number, and then nothing is
                    // assigned.
                    Partition partition = this._arrPartition.Find(p => p._nummPart == Convert.ToInt32(dvRowObj[i]["nummPart"].ToString()));
                    if (partition != null)
                    {
                        // All three fields come from the same row, so a later row with the same
                        // partition number overwrites what an earlier one set.
                        partition._nummObject = Convert.ToInt32(dvRowObj[i]["nummObj"].ToString());
                        partition._idObject = Convert.ToInt32(dvRowObj[i]["idObj"].ToString());
                        partition._kodPart = Convert.ToInt32(dvRowObj[i]["idPart"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds five menu parts with indices 0 to 4. The third argument is 1 for the three fixed
        /// parts. For each communicator it is 0 when its slot name in _listKomm is "no" or "find",
        /// and 1 otherwise. Slots 0 and 1 are read without a check, so _listKomm needs at least two
        /// entries here.
        /// </summary>
        public override List<NV> createListPartArray()
        {
            List<NV> listPart = new List<NV> {
                NVFabric.CreateInt("Основные", 0, 1),
                NVFabric.CreateInt("Зоны", 1, 1),
                NVFabric.CreateInt("Ключи", 2, 1)
            };
            listPart.Add(NVFabric.CreateInt("Коммуникатор 1", 3, ((base._listKomm[0].name == "no") || (base._listKomm[0].name == "find")) ? 0 : 1));
            listPart.Add(NVFabric.CreateInt("Коммуникатор 2", 4, ((base._listKomm[1].name == "no") || (base._listKomm[1].name == "find")) ? 0 : 1));
            return listPart;
        }

        /// <summary>
        /// Adds nine empty link labels, each 27 pixels high (0x1b), tagged with an NN code that
        /// enabledButtonMenu looks up by comparing Tag.ToString() with the same strings.
        /// </summary>
        public override void createButtons()
        {
            // Base buttons are added first, so these nine follow them in _arrButtons.
            base.createButtons();
            LinkLabel item = new LinkLabel {
                Text = "",
                Tag = new NN("zn", "")
            };
            item.Height = 0x1b;
            base._arrButtons.Add(item);
            LinkLabel label2 = new LinkLabel {
                Text = "",
                Tag = new NN("ky", "")
            };
            label2.Height = 0x1b;
            base._arrButtons.Add(label2);
            LinkLabel label3 = new LinkLabel {
                Text = "",
                Tag = new NN("pt", "")
            };
            label3.Height = 0x1b;
            base._arrButtons.Add(label3);
            LinkLabel label4 = new LinkLabel {
                Text = "",
                Tag = new NN("kmGT", "")
            };
            label4.Height = 0x1b;
            base._arrButtons.Add(label4);
            LinkLabel label5 = new LinkLabel {
                Text = "",
                Tag = new NN("kmGE", "")
            };
            label5.Height = 0x1b;
            base._arrButtons.Add(label5);
            LinkLabel label6 = new LinkLabel {
                Text = "",
                Tag = new NN("st", "")
            };
            label6.Height = 0x1b;
            base._arrButtons.Add(label6);
            LinkLabel label7 = new LinkLabel {
                Text = "",
                Tag = new NN("jl", "")
            };
            label7.Height = 0x1b;
            base._arrButtons.Add(label7);
            LinkLabel label8 = new LinkLabel {
                Text = "",
                Tag = new NN("sl", "")
            };
            label8.Height = 0x1b;
            base._arrButtons.Add(label8);
            LinkLabel label9 = new LinkLabel {
                Text = "",
                Tag = new NN("ws", "")
            };
            label9.Height = 0x1b;
            base._arrButtons.Add(label9);
        }

        /// <summary>
        /// Changes the visibility and tag name2 of the menu buttons in place, and always returns a
        /// new empty list. Every Find must succeed, or setting a property on a missing button
        /// throws. The pr button is not added by createButtons here, so it must already be in
        /// _arrButtons. When connected, pocketNull must hold at least 15 bytes, since bytes 13 and
        /// 14 are read.
        /// </summary>
        public override List<LinkLabel> enabledButtonMenu(isAutoUpdate AutoUpdate, byte[] pocketNull, int queueCount, string nameForm)
        {
            LinkLabel buttPribor = base._arrButtons.Find(b => b.Tag.ToString() == "pr");
            LinkLabel buttRazdel = base._arrButtons.Find(b => b.Tag.ToString() == "zn");
            LinkLabel buttKeySony = base._arrButtons.Find(b => b.Tag.ToString() == "ky");
            LinkLabel buttGroupRazdel = base._arrButtons.Find(b => b.Tag.ToString() == "pt");
            LinkLabel buttKommGT = base._arrButtons.Find(b => b.Tag.ToString() == "kmGT");
            LinkLabel buttKommGE = base._arrButtons.Find(b => b.Tag.ToString() == "kmGE");
            LinkLabel buttState = base._arrButtons.Find(b => b.Tag.ToString() == "st");
            LinkLabel buttJournal = base._arrButtons.Find(b => b.Tag.ToString() == "jl");
            LinkLabel buttSchedule = base._arrButtons.Find(b => b.Tag.ToString() == "sl");
            LinkLabel buttSetting = base._arrButtons.Find(b => b.Tag.ToString() == "ws");
            // Without a connection no visibility changes; every button in _arrButtons is disabled
            // instead.
            if (MetaDataProgramm.isConnect)
            {
                // Byte 13 is read as modeWorkPribor and byte 14 must be 1; General mode with
                // auto-update off is the only case that shows the working buttons.
                if (((modeWorkPribor)pocketNull[13] == modeWorkPribor.General) && (pocketNull[14] == 1))
                {
                    if (AutoUpdate == isAutoUpdate.OFF)
                    {
                        // Configuration buttons need MetaDataProgramm.isReadConf; the state and
                        // journal buttons are shown whether or not it is set.
                        if (MetaDataProgramm.isReadConf)
                        {
                            buttPribor.Visible = true;
                            buttRazdel.Visible = true;
                            buttKeySony.Visible = true;
                            buttGroupRazdel.Visible = true;
                            buttKommGT.Visible = false;
                            buttKommGE.Visible = false;
                            // Communicator buttons follow the names in _listKomm: any slot named
                            // GT shows kmGT and any slot named GE shows kmGE, so both can show at
                            // once.
                            foreach (NN nv in base._listKomm)
                            {
                                switch (nv.name)
                                {
                                    case "GT":
                                        buttKommGT.Visible = true;
                                        break;

                                    case "GE":
                                        buttKommGE.Visible = true;
                                        break;
                                }
                            }
                            // The schedule button is shown only when compareVers reports "more"
                            // against 0x31, 50, the same check fillQueue uses to queue schedule
                            // records; otherwise this branch leaves its visibility unchanged.
                            if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x31, 50) == "more")
                            {
                                buttSchedule.Visible = true;
                            }
                        }
                        else
                        {
                            buttPribor.Visible = false;
                            buttRazdel.Visible = false;
                            buttKeySony.Visible = false;
                            buttGroupRazdel.Visible = false;
                            buttKommGT.Visible = false;
                            buttKommGE.Visible = false;
                            buttSchedule.Visible = false;
                        }
                        buttState.Visible = true;
                        buttJournal.Visible = true;
                    }
                    else
                    {
                        // Any auto-update mode other than OFF hides every General-mode button, and
                        // the settings button is hidden just after.
                        buttPribor.Visible = false;
                        buttRazdel.Visible = false;
                        buttKeySony.Visible = false;
                        buttGroupRazdel.Visible = false;
                        buttKommGT.Visible = false;
                        buttKommGE.Visible = false;
                        buttState.Visible = false;
                        buttJournal.Visible = false;
                        buttSchedule.Visible = false;
                    }
                    // In General mode the settings button stays hidden whatever the auto-update
                    // state.
                    buttSetting.Visible = false;
                }
                else
                {
                    buttPribor.Visible = false;
                    buttRazdel.Visible = false;
                    buttKeySony.Visible = false;
                    buttGroupRazdel.Visible = false;
                    buttKommGT.Visible = false;
                    buttKommGE.Visible = false;
                    buttState.Visible = false;
                    buttJournal.Visible = false;
                    buttSchedule.Visible = false;
                    // Byte 13 equal to Loader with byte 14 equal to 1 shows only the settings
                    // button, and only with auto-update off.
                    if (((modeWorkPribor)pocketNull[13] == modeWorkPribor.Loader) && (pocketNull[14] == 1))
                    {
                        if (AutoUpdate == isAutoUpdate.OFF)
                        {
                            buttSetting.Visible = true;
                        }
                        else
                        {
                            buttSetting.Visible = false;
                        }
                    }
                    else
                    {
                        buttSetting.Visible = false;
                    }
                }
            }
            else
            {
                foreach (LinkLabel label in base._arrButtons)
                {
                    label.Enabled = false;
                }
            }
            // Each tag's name2 gets the "Curr" suffix when nameForm contains that button's
            // keyword; for example, a nameForm of "FormZone" gives rrButtonCurr here and plain
            // names for the rest. Matching is by substring, so one form name can mark more than
            // one button.
            if (nameForm.IndexOf("Pribor") == -1)
            {
                ((NN) buttPribor.Tag).name2 = "priborButton";
            }
            else
            {
                ((NN) buttPribor.Tag).name2 = "priborButtonCurr";
            }
            if (nameForm.IndexOf("Zone") == -1)
            {
                ((NN) buttRazdel.Tag).name2 = "rrButton";
            }
            else
            {
                ((NN) buttRazdel.Tag).name2 = "rrButtonCurr";
            }
            if (nameForm.IndexOf("Key") == -1)
            {
                ((NN) buttKeySony.Tag).name2 = "keyButton";
            }
            else
            {
                ((NN) buttKeySony.Tag).name2 = "keyButtonCurr";
            }
            if (nameForm.IndexOf("Partition") == -1)
            {
                ((NN) buttGroupRazdel.Tag).name2 = "partitionButton";
            }
            else
            {
                ((NN) buttGroupRazdel.Tag).name2 = "partitionButtonCurr";
            }
            if (nameForm.IndexOf("KommGT") == -1)
            {
                ((NN) buttKommGT.Tag).name2 = "kommButtonGT";
            }
            else
            {
                ((NN) buttKommGT.Tag).name2 = "kommButtonGTCurr";
            }
            if (nameForm.IndexOf("KommGE") == -1)
            {
                ((NN) buttKommGE.Tag).name2 = "kommButtonGE";
            }
            else
            {
                ((NN) buttKommGE.Tag).name2 = "kommButtonGECurr";
            }
            if (nameForm.IndexOf("State") == -1)
            {
                ((NN) buttState.Tag).name2 = "stateButton";
            }
            else
            {
                ((NN) buttState.Tag).name2 = "stateButtonCurr";
            }
            if (nameForm.IndexOf("Journal") == -1)
            {
                ((NN) buttJournal.Tag).name2 = "journalButton";
            }
            else
            {
                ((NN) buttJournal.Tag).name2 = "journalButtonCurr";
            }
            if (nameForm.IndexOf("Schedule") == -1)
            {
                ((NN) buttSchedule.Tag).name2 = "scheduleButton";
            }
            else
            {
                ((NN) buttSchedule.Tag).name2 = "scheduleButtonCurr";
            }
            if (nameForm.IndexOf("Soft") == -1)
            {
                ((NN) buttSetting.Tag).name2 = "softButton";
            }
            else
            {
                ((NN) buttSetting.Tag).name2 = "softButtonCurr";
            }
            // The buttons in _arrButtons already carry the new visibility and name2, so nothing is
            // returned in the list.
            return new List<LinkLabel>();
        }

        /// <summary>
        /// Replaces any earlier channel list with a single USB entry.
        /// </summary>
        public override void createListKanalsWrite()
        {
            this._listKanals = new List<NV>();
            this._listKanals.Add(NVFabric.CreateInt("USB", 0, 0));
        }

        /// <summary>
        /// Template for a single-record write: 23 bytes, with the length in byte 0, 0xff in byte 1
        /// and command 0x2c in byte 2. Callers put the big-endian record index in bytes 4 and 5,
        /// the 16 data bytes in 6 to 21 and the checksum in byte 22.
        /// </summary>
        public override byte[] createArrByteForPocketsWrite()
        {
            byte[] buffer = new byte[0x17];
            buffer[0] = 0x17;
            buffer[1] = 0xff;
            buffer[2] = 0x2c;
            return buffer;
        }

        /// <summary>
        /// Template for a read request: 7 bytes, with the length in byte 0, 0xff in byte 1
        /// (replaced by a count in batched reads), command 0x3d in byte 2, the index in bytes 4 and
        /// 5 and the checksum in byte 6.
        /// </summary>
        public override byte[] createArrByteForPocketsRead()
        {
            byte[] buffer = new byte[7];
            buffer[0] = 7;
            buffer[1] = 0xff;
            buffer[2] = 0x3d;
            return buffer;
        }

        /// <summary>
        /// Queues writes for records min to max of dataSettings. Record i sits at offset (i - 1) *
        /// 16, so dataSettings must hold at least max * 16 bytes. Hardware that passes the version
        /// check gets batched packets; other hardware gets one packet per record.
        /// </summary>
        private void jointPocketsWrite(int min, int max, byte[] dataSettings)
        {
            // compareVers returning "more" against 0x32, 0x30 selects the batched form.
            if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x32, 0x30) == "more")
            {
                int num = ((((max - min) + 1) > this.maxCountPock) ? this.maxCountPock : ((max - min) + 1));
                int num2 = min;
                // Each batch holds up to maxCountPock records, and the next batch starts at the
                // last index of the previous one. With min 0xc1 (193), max 0xca (202) and a limit
                // of 4, packets start at 193, 196 and 199, and the last covers 199 to 202. The
                // loop stops once the start reaches max, so min equal to max queues nothing.
                while (num2 < max)
                {
                    num = (((max - num2) + 1) > this.maxCountPock) ? this.maxCountPock : ((max - num2) + 1);
                    byte[] buffer = new byte[(num * 0x10) + 7];
                    // Byte 0 holds the total length cast to byte, and byte 1 holds the record
                    // count in place of the template's 0xff; 4 records give 4 * 16 + 7 = 71 bytes.
                    buffer[0] = (byte) ((num * 0x10) + 7);
                    buffer[1] = (byte) num;
                    buffer[2] = 0x2c;
                    buffer[3] = 0;
                    byte[] src = new byte[2];
                    src = BitConverter.GetBytes((short) num2);
                    // On a little-endian host BitConverter gives the low byte first, so reversing
                    // puts the high byte in byte 4; index 193 becomes 0x00, 0xC1.
                    Array.Reverse(src);
                    buffer[4] = src[0];
                    buffer[5] = src[1];
                    int sourceIndex = (num2 - 1) * 0x10;
                    Array.Copy(dataSettings, sourceIndex, buffer, 6, num * 0x10);
                    // The checksum is computed only after every other byte is set, so it must stay
                    // the last change before queuing.
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    num2 += num - 1;
                }
            }
            else
            {
                // One 23-byte template packet per record with max included, so 0xc1 to 0xca gives
                // ten packets.
                for (int i = min; i <= max; i++)
                {
                    byte[] buffer2 = this.createArrByteForPocketsWrite();
                    byte[] buffer3 = new byte[2];
                    buffer3 = BitConverter.GetBytes((short) i);
                    Array.Reverse(buffer3);
                    buffer2[4] = buffer3[0];
                    buffer2[5] = buffer3[1];
                    int num4 = (i - 1) * 0x10;
                    Array.Copy(dataSettings, num4, buffer2, 6, 0x10);
                    buffer2[buffer2.Length - 1] = Func.calcCheckSumm(buffer2);
                    MetaDataProgramm.wp.AddPocketWrite(buffer2);
                }
            }
        }

        /// <summary>
        /// Queues read requests for records min to max with the same version split and batch
        /// stepping as jointPocketsWrite, but with no data; in the batched form byte 1 holds the
        /// record count.
        /// </summary>
        private void jointPocketsRead(int min, int max)
        {
            if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x32, 0x30) == "more")
            {
                int num = ((((max - min) + 1) > this.maxCountPock) ? this.maxCountPock : ((max - min) + 1));
                int startIndex = min;
                while (startIndex < max)
                {
                    num = (((max - startIndex) + 1) > this.maxCountPock) ? this.maxCountPock : ((max - startIndex) + 1);
                    byte[] sourceArray = this.createArrByteForPocketsRead();
                    sourceArray[1] = (byte) num;
                    byte[] result = new byte[2];
                    result = BitConverter.GetBytes((short) startIndex);
                    Array.Reverse(result);
                    sourceArray[4] = result[0];
                    sourceArray[5] = result[1];
                    sourceArray[sourceArray.Length - 1] = Func.calcCheckSumm(sourceArray);
                    MetaDataProgramm.wp.AddPocketWrite(sourceArray);
                    startIndex += num - 1;
                }
            }
            else
            {
                // Older hardware gets one 7-byte request per record, with max included.
                for (int i = min; i <= max; i++)
                {
                    byte[] buffer2 = this.createArrByteForPocketsRead();
                    byte[] buffer3 = new byte[2];
                    buffer3 = BitConverter.GetBytes((short) i);
                    Array.Reverse(buffer3);
                    buffer2[4] = buffer3[0];
                    buffer2[5] = buffer3[1];
                    buffer2[buffer2.Length - 1] = Func.calcCheckSumm(buffer2);
                    MetaDataProgramm.wp.AddPocketWrite(buffer2);
                }
            }
        }

        public override void connectPock()
        {
        }

        /// <summary>
        /// Turns an action name into an ordered run of entity steps; an unknown action queues
        /// nothing. Both write actions start with Begin and finish with End, so every record packet
        /// is queued between those two.
        /// </summary>
        public override void fillQueue(string action, byte[] pocketNull, byte[] dataSettings, List<NV> listPart)
        {
            switch (action)
            {
                case "writeBackup":
                    this.fillQueueWriteEntity("Begin", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("LineParamm", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("LineDevice", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("KeyParamm", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("NameZone", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("NameRazdel", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("NameKey", pocketNull, dataSettings);
                    // Schedule records are written only for hardware that compareVers reports as
                    // "more" than 0x31, 50, the same check that shows the schedule button.
                    if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x31, 50) == "more")
                    {
                        this.fillQueueWriteEntity("Schedule", pocketNull, dataSettings);
                        this.fillQueueWriteEntity("nameSchedule", pocketNull, dataSettings);
                        this.fillQueueWriteEntity("ScheduleDay", pocketNull, dataSettings);
                    }
                    // Communicator parameters are queued only when _listKomm has a first slot that
                    // is not "no" or "find". fillQueueWriteEntity reads that slot without a check
                    // of its own, so this guard is what keeps the read in range.
                    if (((base._listKomm != null) && (base._listKomm.Count != 0)) && ((base._listKomm[0].name != "no") && (base._listKomm[0].name != "find")))
                    {
                        this.fillQueueWriteEntity("KommGSMParamm1", pocketNull, dataSettings);
                    }
                    // writeBackup differs from write only by this backupRR range, queued just
                    // before End.
                    this.fillQueueWriteEntity("backupRR", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("End", pocketNull, dataSettings);
                    break;

                // Reads are queued in a fixed order; readBackup also requests backupRR before
                // genParamm, which the plain read does not.
                case "readBackup":
                    this.fillQueueReadEntity("LineParamm");
                    this.fillQueueReadEntity("KeyParamm");
                    this.fillQueueReadEntity("stateGenParamm");
                    this.fillQueueReadEntity("getPassPanel");
                    this.fillQueueReadEntity("stateLineParamm");
                    this.fillQueueReadEntity("NameZone");
                    this.fillQueueReadEntity("NameRazdel");
                    this.fillQueueReadEntity("NameKey");
                    if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x31, 50) == "more")
                    {
                        this.fillQueueReadEntity("Schedule");
                        this.fillQueueReadEntity("nameSchedule");
                        this.fillQueueReadEntity("ScheduleDay");
                    }
                    if (((base._listKomm != null) && (base._listKomm.Count != 0)) && ((base._listKomm[0].name != "no") && (base._listKomm[0].name != "find")))
                    {
                        this.fillQueueReadEntity("KommGSMParamm1");
                    }
                    this.fillQueueReadEntity("stateKommGSMParamm");
                    this.fillQueueReadEntity("stateLineRR");
                    this.fillQueueReadEntity("Device");
                    this.fillQueueReadEntity("backupRR");
                    this.fillQueueReadEntity("genParamm");
                    break;

                case "write":
                    this.fillQueueWriteEntity("Begin", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("genParamm", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("LineParamm", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("LineDevice", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("KeyParamm", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("NameZone", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("NameRazdel", pocketNull, dataSettings);
                    this.fillQueueWriteEntity("NameKey", pocketNull, dataSettings);
                    if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x31, 50) == "more")
                    {
                        this.fillQueueWriteEntity("Schedule", pocketNull, dataSettings);
                        this.fillQueueWriteEntity("nameSchedule", pocketNull, dataSettings);
                        this.fillQueueWriteEntity("ScheduleDay", pocketNull, dataSettings);
                    }
                    if (((base._listKomm != null) && (base._listKomm.Count != 0)) && ((base._listKomm[0].name != "no") && (base._listKomm[0].name != "find")))
                    {
                        this.fillQueueWriteEntity("KommGSMParamm1", pocketNull, dataSettings);
                    }
                    this.fillQueueWriteEntity("End", pocketNull, dataSettings);
                    break;

                // The writeDateTime case in fillQueueWriteEntity builds no packet, so this action
                // queues nothing.
                case "writeDateTime":
                    this.fillQueueWriteEntity("writeDateTime", pocketNull, dataSettings);
                    break;

                case "read":
                    this.fillQueueReadEntity("LineParamm");
                    this.fillQueueReadEntity("KeyParamm");
                    this.fillQueueReadEntity("stateGenParamm");
                    this.fillQueueReadEntity("getPassPanel");
                    this.fillQueueReadEntity("stateLineParamm");
                    this.fillQueueReadEntity("NameZone");
                    this.fillQueueReadEntity("NameRazdel");
                    this.fillQueueReadEntity("NameKey");
                    if (Func.compareVers(MetaDataProgramm.versHW1, MetaDataProgramm.versHW2, 0x31, 50) == "more")
                    {
                        this.fillQueueReadEntity("Schedule");
                        this.fillQueueReadEntity("nameSchedule");
                        this.fillQueueReadEntity("ScheduleDay");
                    }
                    // Unlike readBackup, the plain read also requires the first slot's name to
                    // equal _oldTypeModem before reading communicator parameters.
                    if ((((base._listKomm != null) && (base._listKomm.Count != 0)) && ((base._listKomm[0].name != "no") && (base._listKomm[0].name != "find"))) && (base._listKomm[0].name == this._oldTypeModem))
                    {
                        this.fillQueueReadEntity("KommGSMParamm1");
                    }
                    this.fillQueueReadEntity("stateKommGSMParamm");
                    this.fillQueueReadEntity("stateLineRR");
                    this.fillQueueReadEntity("Device");
                    this.fillQueueReadEntity("genParamm");
                    break;

                // Requests only the last journal packets.
                case "readJournalLastEvent":
                    this.fillQueueReadEntity("LastPocketsJournal");
                    break;
            }
        }

        /// <summary>
        /// Builds and queues the packets for one named entity from dataSettings and pocketNull;
        /// names without a case, and DelDevice, AddDevice, resetDevice and writeDateTime, queue
        /// nothing.
        /// </summary>
        public override void fillQueueWriteEntity(string viewAction, byte[] pocketNull, byte[] dataSettings)
        {
            int num = 0;
            byte[] buffer;
            switch (viewAction)
            {
                // Uses record index 0, since bytes 4 and 5 stay zero, and carries pocketNull bytes
                // 0 and 1 in data bytes 7 and 8.
                case "Begin":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[7] = pocketNull[0];
                    buffer[8] = pocketNull[1];
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                // Record 0xfd (253): offset 0xfc0 is (253 - 1) * 16, the same index-to-offset rule
                // that jointPocketsWrite uses.
                case "genParamm":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0xfd;
                    num = 0xfc0;
                    Array.Copy(dataSettings, num, buffer, 6, 0x10);
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                // Records 2000 to 2063, 64 records read from offset 1999 * 16 = 31984, so
                // dataSettings must hold at least 33008 bytes.
                case "backupRR":
                    this.jointPocketsWrite(0x7d0, 0x80f, dataSettings);
                    break;

                case "LineParamm":
                    this.jointPocketsWrite(0xc1, 0xca, dataSettings);
                    break;

                // Records 65 to 144, which is 80 records of 16 bytes.
                case "KeyParamm":
                    this.jointPocketsWrite(0x41, 0x90, dataSettings);
                    break;

                // GT and GE both write records 1 to 54, and any other first-slot name writes
                // nothing; _listKomm[0] is read with no null or count check.
                case "KommGSMParamm1":
                    if (base._listKomm[0].name == "GT")
                    {
                        this.jointPocketsWrite(1, 0x36, dataSettings);
                    }
                    else if (base._listKomm[0].name == "GE")
                    {
                        this.jointPocketsWrite(1, 0x36, dataSettings);
                    }
                    break;

                // Zone, partition and key names take consecutive ranges: 1025 to 1064, 1065 to
                // 1104 and 1105 to 1184.
                case "NameZone":
                    this.jointPocketsWrite(0x401, 0x428, dataSettings);
                    break;

                case "NameRazdel":
                    this.jointPocketsWrite(0x429, 0x450, dataSettings);
                    break;

                case "NameKey":
                    this.jointPocketsWrite(0x451, 0x4a0, dataSettings);
                    break;

                // Queues one packet per RR with a known device type (_typeDevice not -1) at record
                // 0x91 plus its address; address 3 gives record 148, so bytes 4 and 5 are 0x00,
                // 0x94. The six setting bytes land in bytes 16 to 21, the last six of the data
                // field, and the first ten data bytes stay zero.
                case "LineDevice":
                    foreach (RR rr in base._arrRR)
                    {
                        if (rr._typeDevice != -1)
                        {
                            int num2 = 0x91 + rr._addressDevice;
                            buffer = this.createArrByteForPocketsWrite();
                            byte[] src = new byte[2];
                            src = BitConverter.GetBytes((short) num2);
                            Array.Reverse(src);
                            buffer[4] = src[0];
                            buffer[5] = src[1];
                            Array.Copy(rr._setting, 0, buffer, 0x10, 6);
                            buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                            MetaDataProgramm.wp.AddPocketWrite(buffer);
                        }
                    }
                    break;

                // Schedule records are 1185 to 1230, schedule names 1004 to 1023 and schedule days
                // 1251 to 1256.
                case "Schedule":
                    this.jointPocketsWrite(0x4a1, 0x4ce, dataSettings);
                    break;

                case "nameSchedule":
                    this.jointPocketsWrite(0x3ec, 0x3ff, dataSettings);
                    break;

                case "ScheduleDay":
                    this.jointPocketsWrite(0x4e3, 0x4e8, dataSettings);
                    break;

                // Queues two packets at record index 0, with byte 6 set to 1 and then to 3.
                case "End":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0;
                    buffer[6] = 1;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0;
                    buffer[6] = 3;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                // Device commands share record 0x37, with byte 8 as the sub-code: 5 here, 1 for
                // stateAddDevice, 2 for EndDevice, 6 for modeWriteRR and 7 for modeNoWriteRR. This
                // one also carries _litera, _z and _p in bytes 19 to 21, each cut to its low byte.
                case "SettingDevice":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0x37;
                    buffer[6] = 0;
                    buffer[8] = 5;
                    buffer[0x13] = (byte) base._litera;
                    buffer[20] = (byte) base._z;
                    buffer[0x15] = (byte) base._p;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                case "stateAddDevice":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0x37;
                    buffer[6] = 0;
                    buffer[8] = 1;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                case "EndDevice":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0x37;
                    buffer[6] = 0;
                    buffer[8] = 2;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                case "modeWriteRR":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0x37;
                    buffer[6] = 0;
                    buffer[8] = 6;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                case "modeNoWriteRR":
                    buffer = this.createArrByteForPocketsWrite();
                    buffer[5] = 0x37;
                    buffer[6] = 0;
                    buffer[8] = 7;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;

                case "DelDevice":
                case "AddDevice":
                case "resetDevice":
                case "writeDateTime":
                    break;

                // Uses its own 13-byte packet with command 0x3f instead of the write template,
                // sets byte 5 to 0x16 and puts the checksum in byte 12.
                case "clearJournal":
                    buffer = new byte[13];
                    buffer[0] = 13;
                    buffer[1] = 0xff;
                    buffer[2] = 0x3f;
                    buffer[5] = 0x16;
                    buffer[buffer.Length - 1] = Func.calcCheckSumm(buffer);
                    MetaDataProgramm.wp.AddPocketWrite(buffer);
                    break;
            }
        }
    }
}
