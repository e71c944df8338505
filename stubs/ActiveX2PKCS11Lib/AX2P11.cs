// Stand-in for the interop assembly of the ActiveX PKCS#11 library, which is not to be had: only the
// members ClientInspector calls, handing on to NuGet Pkcs11Interop and the PKCS#11 library found at
// the path given to InitPKCS11. Every result is a PKCS#11 CK_RV code (0 = CKR_OK).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace ActiveX2PKCS11Lib
{
    /// <summary>
    /// Session flags, with the PKCS#11 values of CKF_RW_SESSION and CKF_SERIAL_SESSION.
    /// </summary>
    public enum CKC_Flags
    {
        CRYPTOKI_F_RW_SESSION = 2,
        CRYPTOKI_F_SERIAL_SESSION = 4
    }

    [ComImport, Guid("6C0D3C5E-2F1B-4C39-9E0A-7B5D2A4E8F11"), CoClass(typeof(AX2P11Class))]
    public interface AX2P11
    {
        int InitPKCS11(string path);
        int FreePKCS11();
        int GetSlotList(bool tokenPresent, ref object slots);
        int GetSlotInfo(int slotId, ref object slotInfo);
        int GetTokenInfo(int slotId, ref object tokenInfo);
        int OpenSession(int slotId, int flags);
        int VerifyPIN(string pin);
        int ChangePIN(string oldPin, string newPin);
        int ListObject(ref object objects);
        int WriteCertificate(ref object certificate);
        int InitToken(object soPin, object userPin, string label);
        int GenerateKeyPair(int bits, int flag);
    }

    public class AX2P11Class : AX2P11
    {
        static readonly Pkcs11InteropFactories Factories = new Pkcs11InteropFactories();

        /// <summary>
        /// A PKCS#11 library is initialised once in a process, so every object that loads the same
        /// path shares it; the last FreePKCS11 finalises it.
        /// </summary>
        static readonly Dictionary<string, Loaded> Libraries = new Dictionary<string, Loaded>();

        class Loaded
        {
            public IPkcs11Library Library;
            public int Users;
        }

        string _path;
        IPkcs11Library _library;
        ISlot _slot;
        ISession _session;

        public int InitPKCS11(string path)
        {
            return Call(() =>
            {
                lock (Libraries)
                {
                    Loaded loaded;
                    if (!Libraries.TryGetValue(path, out loaded))
                    {
                        loaded = new Loaded { Library = Factories.Pkcs11LibraryFactory.LoadPkcs11Library(Factories, path, AppType.MultiThreaded) };
                        Libraries.Add(path, loaded);
                    }
                    loaded.Users++;
                    _path = path;
                    _library = loaded.Library;
                }
            });
        }

        public int FreePKCS11()
        {
            return Call(() =>
            {
                lock (Libraries)
                {
                    // The object's own session is closed (one already closed by InitToken's
                    // CloseAllSessions is let go); the others on the token stay open.
                    if (_session != null)
                    {
                        Call(_session.CloseSession);
                    }
                    Loaded loaded;
                    if (_path != null && Libraries.TryGetValue(_path, out loaded) && --loaded.Users == 0)
                    {
                        Libraries.Remove(_path);
                        loaded.Library.Dispose();
                    }
                    _path = null;
                    _library = null;
                    _slot = null;
                    _session = null;
                }
            });
        }

        public int GetSlotList(bool tokenPresent, ref object slots)
        {
            object result = null;
            int rv = Call(() => result = _library.GetSlotList(tokenPresent ? SlotsType.WithTokenPresent : SlotsType.WithOrWithoutTokenPresent)
                .Select(slot => unchecked((int)slot.SlotId)).ToArray());
            slots = result;
            return rv;
        }

        public int GetSlotInfo(int slotId, ref object slotInfo)
        {
            object result = null;
            int rv = Call(() => result = new object[] { Ascii(FindSlot(slotId).GetSlotInfo().SlotDescription) });
            slotInfo = result;
            return rv;
        }

        /// <summary>
        /// Label, serial number, manufacturer and model as bytes, and the firmware as "major.minor".
        /// </summary>
        public int GetTokenInfo(int slotId, ref object tokenInfo)
        {
            object result = null;
            int rv = Call(() =>
            {
                ITokenInfo info = FindSlot(slotId).GetTokenInfo();
                result = new object[] { Ascii(info.Label), Ascii(info.SerialNumber), Ascii(info.ManufacturerId), Ascii(info.Model), info.FirmwareVersion };
            });
            tokenInfo = result;
            return rv;
        }

        public int OpenSession(int slotId, int flags)
        {
            return Call(() =>
            {
                ISlot slot = FindSlot(slotId);
                bool rw = (flags & (int)CKC_Flags.CRYPTOKI_F_RW_SESSION) != 0;
                _session = slot.OpenSession(rw ? SessionType.ReadWrite : SessionType.ReadOnly);
                _slot = slot;
            });
        }

        /// <summary>
        /// Logs the user in on the open session. A login is shared by all sessions on the token,
        /// so one already made is ended first and the PIN is checked again.
        /// </summary>
        public int VerifyPIN(string pin)
        {
            return Call(() =>
            {
                try
                {
                    _session.Login(CKU.CKU_USER, pin);
                }
                catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_USER_ALREADY_LOGGED_IN)
                {
                    _session.Logout();
                    _session.Login(CKU.CKU_USER, pin);
                }
            });
        }

        public int ChangePIN(string oldPin, string newPin)
        {
            return Call(() => _session.SetPin(oldPin, newPin));
        }

        /// <summary>
        /// One row a key container (a private key, keyed by its CKA_ID): its label as hex text,
        /// private and public key bits, the certificate with the same CKA_ID (DER, or null) and that
        /// certificate's name.
        /// </summary>
        public int ListObject(ref object objects)
        {
            object result = null;
            int rv = Call(() =>
            {
                List<IObjectHandle> keys = Find(CKO.CKO_PRIVATE_KEY, null);
                object[,] rows = new object[keys.Count, 5];
                for (int i = 0; i < keys.Count; i++)
                {
                    List<IObjectAttribute> attrs = _session.GetAttributeValue(keys[i], new List<CKA> { CKA.CKA_ID, CKA.CKA_LABEL, CKA.CKA_MODULUS });
                    byte[] id = attrs[0].GetValueAsByteArray();
                    byte[] cert = Value(Find(CKO.CKO_CERTIFICATE, id), CKA.CKA_VALUE);
                    byte[] publicModulus = Value(Find(CKO.CKO_PUBLIC_KEY, id), CKA.CKA_MODULUS);

                    rows[i, 0] = BitConverter.ToString(attrs[1].GetValueAsByteArray() ?? new byte[0]).Replace("-", "");
                    rows[i, 1] = Bits(attrs[2].GetValueAsByteArray());
                    rows[i, 2] = Bits(publicModulus);
                    rows[i, 3] = cert;
                    rows[i, 4] = cert == null ? null : new X509Certificate2(cert).GetNameInfo(X509NameType.SimpleName, false);
                }
                result = rows;
            });
            objects = result;
            return rv;
        }

        /// <summary>
        /// Stores the certificate under the CKA_ID and label of the private key whose modulus it
        /// carries; with no such key the result is CKR_KEY_HANDLE_INVALID.
        /// </summary>
        public int WriteCertificate(ref object certificate)
        {
            byte[] data = certificate as byte[];
            return Call(() =>
            {
                X509Certificate2 x509 = new X509Certificate2(data);
                byte[] modulus = ((RSA)x509.PublicKey.Key).ExportParameters(false).Modulus;
                IObjectHandle key = Find(CKO.CKO_PRIVATE_KEY, null)
                    .FirstOrDefault(k => modulus.SequenceEqual(Value(new List<IObjectHandle> { k }, CKA.CKA_MODULUS) ?? new byte[0]));
                if (key == null)
                {
                    throw new Pkcs11Exception("C_FindObjects", CKR.CKR_KEY_HANDLE_INVALID);
                }
                List<IObjectAttribute> attrs = _session.GetAttributeValue(key, new List<CKA> { CKA.CKA_ID, CKA.CKA_LABEL });
                _session.CreateObject(new List<IObjectAttribute>
                {
                    Attr(CKA.CKA_CLASS, (ulong)CKO.CKO_CERTIFICATE),
                    Attr(CKA.CKA_CERTIFICATE_TYPE, (ulong)CKC.CKC_X_509),
                    Attr(CKA.CKA_TOKEN, true),
                    Attr(CKA.CKA_ID, attrs[0].GetValueAsByteArray()),
                    Attr(CKA.CKA_LABEL, attrs[1].GetValueAsByteArray()),
                    Attr(CKA.CKA_SUBJECT, x509.SubjectName.RawData),
                    Attr(CKA.CKA_VALUE, x509.RawData)
                });
            });
        }

        /// <summary>
        /// Re-initialises the token of the open session with the SO PIN and label, sets the user
        /// PIN, and leaves a session logged in as the user.
        /// </summary>
        public int InitToken(object soPin, object userPin, string label)
        {
            return Call(() =>
            {
                byte[] so = (byte[])soPin;
                byte[] user = (byte[])userPin;
                _session = null;
                _slot.CloseAllSessions();
                _slot.InitToken(so, Encoding.UTF8.GetBytes(label));
                using (ISession session = _slot.OpenSession(SessionType.ReadWrite))
                {
                    session.Login(CKU.CKU_SO, so);
                    session.InitPin(user);
                    session.Logout();
                }
                _session = _slot.OpenSession(SessionType.ReadWrite);
                _session.Login(CKU.CKU_USER, user);
            });
        }

        /// <summary>
        /// Makes an RSA key pair of the given bits in a new container; flag 0 is for signatures,
        /// 1 for encryption.
        /// </summary>
        public int GenerateKeyPair(int bits, int flag)
        {
            return Call(() =>
            {
                Guid container = Guid.NewGuid();
                byte[] id = container.ToByteArray();
                string label = container.ToString();
                bool sign = flag == 0;
                List<IObjectAttribute> publicKey = new List<IObjectAttribute>
                {
                    Attr(CKA.CKA_TOKEN, true), Attr(CKA.CKA_ID, id), Attr(CKA.CKA_LABEL, label),
                    Attr(CKA.CKA_MODULUS_BITS, (ulong)bits), Attr(CKA.CKA_PUBLIC_EXPONENT, new byte[] { 1, 0, 1 }),
                    Attr(CKA.CKA_VERIFY, sign), Attr(CKA.CKA_ENCRYPT, !sign), Attr(CKA.CKA_WRAP, !sign)
                };
                List<IObjectAttribute> privateKey = new List<IObjectAttribute>
                {
                    Attr(CKA.CKA_TOKEN, true), Attr(CKA.CKA_PRIVATE, true), Attr(CKA.CKA_SENSITIVE, true),
                    Attr(CKA.CKA_ID, id), Attr(CKA.CKA_LABEL, label),
                    Attr(CKA.CKA_SIGN, sign), Attr(CKA.CKA_DECRYPT, !sign), Attr(CKA.CKA_UNWRAP, !sign)
                };
                IObjectHandle publicHandle, privateHandle;
                _session.GenerateKeyPair(Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS_KEY_PAIR_GEN), publicKey, privateKey, out publicHandle, out privateHandle);
            });
        }

        static int Call(Action action)
        {
            try
            {
                action();
                return 0;
            }
            catch (Pkcs11Exception ex)
            {
                return unchecked((int)ex.RV);
            }
            catch (Exception)
            {
                return (int)CKR.CKR_GENERAL_ERROR;
            }
        }

        ISlot FindSlot(int slotId)
        {
            ulong id = unchecked((uint)slotId);
            ISlot slot = _library.GetSlotList(SlotsType.WithOrWithoutTokenPresent).FirstOrDefault(s => s.SlotId == id);
            if (slot == null)
            {
                throw new Pkcs11Exception("C_GetSlotList", CKR.CKR_SLOT_ID_INVALID);
            }
            return slot;
        }

        List<IObjectHandle> Find(CKO objectClass, byte[] id)
        {
            List<IObjectAttribute> template = new List<IObjectAttribute> { Attr(CKA.CKA_CLASS, (ulong)objectClass) };
            if (id != null)
            {
                template.Add(Attr(CKA.CKA_ID, id));
            }
            return _session.FindAllObjects(template);
        }

        /// <summary>
        /// The attribute of the first object found, or null when none was found.
        /// </summary>
        byte[] Value(List<IObjectHandle> found, CKA attribute)
        {
            if (found.Count == 0)
            {
                return null;
            }
            return _session.GetAttributeValue(found[0], new List<CKA> { attribute })[0].GetValueAsByteArray();
        }

        static int Bits(byte[] modulus)
        {
            return modulus == null ? 0 : modulus.Length * 8;
        }

        static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text ?? "");
        }

        static IObjectAttribute Attr(CKA type, ulong value)
        {
            return Factories.ObjectAttributeFactory.Create(type, value);
        }

        static IObjectAttribute Attr(CKA type, bool value)
        {
            return Factories.ObjectAttributeFactory.Create(type, value);
        }

        static IObjectAttribute Attr(CKA type, byte[] value)
        {
            return Factories.ObjectAttributeFactory.Create(type, value);
        }

        static IObjectAttribute Attr(CKA type, string value)
        {
            return Factories.ObjectAttributeFactory.Create(type, value);
        }
    }
}
