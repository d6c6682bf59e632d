using System;
using System.Linq;
using UsbPribors;
using Xunit;

namespace Tests
{
    // Прибор GL, собранный как в RemoteProgramming.connectPribor (initPribor), разбирает образ
    // конфигурации в поля и собирает его обратно
    public class GlConfigurationTests
    {
        [Fact]
        public void GlFillsFieldCatalogueAndConvertsImageBothWays()
        {
            Pribor pr = new GL(0, 40, -1);
            pr._listKomm.Add(new NN("no", "no"));
            pr._listKomm.Add(new NN("no", "no"));
            pr.initPribor();
            Assert.Contains(pr._arrFieldGen, f => f._nameField == "autoSet");
            Assert.NotEmpty(pr._arrFieldLine);
            Assert.NotEmpty(pr._arrFieldKey);

            byte[] image = new byte[1256 * 16];
            image[4032] = 0x09;                                  // ПЦН1 = 1, ПЦН2 = 2
            image[4033] = 0x22;                                  // сирена при неисправности, автовозврат
            image[3072 + 2 * 4] = 0x30;                          // зона 3: тактика 3
            image[3072 + 2 * 4 + 3] = 2;                         // зона 3 в разделе 2
            Func.ToAsciiArray("Склад").CopyTo(image, 16384 + 2 * 16);
            image[18944] = 25; image[18945] = 12; image[18946] = 23;   // праздник 25.12.2023

            pr.convertArrInField(image);
            Assert.Equal(1, pr._pcn1mode);
            Assert.Equal(2, pr._pcn2mode);
            Assert.Equal(1, pr._autoSet);
            Assert.Equal(3, pr._arrLineIN[2]._mode);
            Assert.Equal(2, pr._arrLineIN[2]._partition);
            Assert.Equal("Склад", pr._arrLineIN[2]._nameZone);
            Assert.Equal(new DateTime(2023, 12, 25), pr._arrHoliday[0]._dt);

            pr._arrLineIN[2]._partition = 3;
            byte[] back = pr.convertFieldInByte(new byte[image.Length]);
            Assert.Equal(image.Skip(4032).Take(4), back.Skip(4032).Take(4));
            Assert.Equal(new byte[] { 0x30, 0, 0, 3 }, back.Skip(3072 + 2 * 4).Take(4));
            Assert.Equal(image.Skip(16384 + 2 * 16).Take(16), back.Skip(16384 + 2 * 16).Take(16));
            Assert.Equal(3, back[726 + 2]);
            Assert.Equal(new byte[] { 25, 12, 23, 0xFF }, back.Skip(18944).Take(4));
            Assert.Equal(Func.calcCheckSumm(back), back[back.Length - 1]);

            // ключ полного типа с кодом короче 14 знаков: тип (tma) в байте 7, читатель ключ сохраняет
            pr._arrKey[0]._tma = 1; pr._arrKey[0]._typeKey = 2; pr._arrKey[0]._tmk = "12345";
            byte[] key = pr.getArrByteinPriborKey(pr._arrKey[0]);
            Assert.Equal(1, key[7]);
            pr.arrPriborInByteKey(key, pr._arrKey[1]);
            Assert.Equal(1, pr._arrKey[1]._tma);
        }

        [Fact]
        public void GeCommunicatorReadsAddressByNameWithItsPort()
        {
            Pribor pr = StartWindowTests.Panel(typeof(GL), -1, "GE");
            // блок коммуникатора (без базы): с 36 - пустые ({1, 0}) APN, логины, пароли, USSD и Wi-Fi;
            // с 56 - адрес по имени (длина + 3, имя, 0, порт) и пять пустых адресов
            byte[] b = new byte[425];
            for (int i = 36; i < 56; i += 2) b[i] = 1;
            b[56] = 9 + 3;
            Func.ToAsciiArray("pcn.local").CopyTo(b, 57);
            BitConverter.GetBytes((ushort)5100).CopyTo(b, 67);
            for (int i = 69; i < 79; i += 2) b[i] = 1;
            b[10] = 0x85;                                        // смена SIM через 5 минут
            ModemV6Lav modem = (ModemV6Lav)pr._arrModem[0];
            modem.arrPriborInByteKommGENoDB(pr, b);
            Assert.Equal("pcn.local", pr._arrPhonePCN[0]._nummPhone);
            Assert.Equal(5100, modem._UDPPortRemout);
            Assert.Equal(0x85, modem.arrByteInPriborKommGENoDb(pr)[10]);
        }
    }
}
