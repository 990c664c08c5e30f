using System;
using System.Collections.Generic;

namespace App.Storage
{
    abstract class LicenseResolver2
    {
        private LicenseSource callTarget;

        public abstract License3 ResolveLicense(string servant, LicenseContext2 target, System.Type clientType, object clientInstance);

        public static LicenseResolver2 CreateFor(string servant)
        {
            string queryString = servant;
            // A null key throws. Any other key picks one of two resolvers based on fkq.yyg.
            if (queryString == null)
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(42344), ResourceTables.GetIntAt(1105)));
            if (fkq.yyg(servant))
                return fkr.yyi();
            return fks.yyk();
        }

        public LicenseSource ResolverContext
        {
            get { return callTarget; }
            set { callTarget = value; }
        }

        public static bool IsValidLicenseKey(string servant)
        {
            if (BoolConverter.oys(servant))
                return false;
            string str = StringCharConverter.phs(servant);
            // The converted key must pass this first test. Otherwise the key is invalid without
            // running the second check.
            if (ala.ozc(str, StringResolver.tuz(ConstantsHelper.occ(42470), ResourceTables.GetIntAt(1133))))
                return ccp.sie(str, StringResolver.tuz(ConstantsHelper.occ(42466), ResourceTables.GetIntAt(1134)));
            return false;
        }

        public static OperationResult ResolveSafely(License3 licenseKey, LicenseContext2 host, System.Type owner, object target)
        {
            OperationResult result = null;
            try
            {
                result = fkt.yym(licenseKey, host, owner, target);
            }
            catch (System.Exception e)
            {
                // Errors from the check become a result, so this method returns instead of
                // throwing. If fku.yyo throws too, the finally block sees a null result.
                result = fku.yyo(e);
            }
            finally
            {
                fkv.yyq(result, CompanyNameReader.tvv(licenseKey));
            }
            return result;
        }

        internal static OperationResult ResolveCore(License3 licenseKey, LicenseContext2 host, System.Type owner, object target)
        {
            string licenseSerNum = CompanyNameReader.tvv(licenseKey);
            // A missing serial falls back to an empty string for the store lookup.
            if (licenseSerNum == null)
                licenseSerNum = string.Empty;

            DateTime? blockReg = ActivationDateReader.tvj(licenseKey);
            bool regTimeValid = InstanceHolder513.vyy(ref blockReg);
            if (regTimeValid)
            {
                // Read again because the check above takes blockReg by ref and may have changed
                // the local copy.
                blockReg = ActivationDateReader.tvj(licenseKey);
                EncryptedStore store = SingletonHolder418.xfy(licenseSerNum);
                DateTime activation = InstanceHolder522.vzq(ref blockReg);
                if (SingletonHolder315.wya(host) != null && SingletonHolder419.xga(SingletonHolder315.wya(host)))
                {
                    ReportService reporter = (ReportService)ValueFallback.txt(host, TypeHandleHelper.oij(typeof(ReportService).TypeHandle));
                    // A matching reporter ends the check with Unknown before the activation time
                    // is compared.
                    if (reporter != null && InstanceHolder391.vpo(reporter))
                        return ResultCatalog.Unknown;
                }
                if (TimestampFormatter.tyj(fkw.yys(store), activation))
                    return ResultCatalog.Conflict;
            }

            // Runs only when an owner is given and the notes are non-empty. A fixed entry or the
            // owner's type name must appear in the notes, compared case-insensitively; otherwise
            // the result is NotFound.
            if (!NullCheck.yni(owner, null)
                && LicenseNotesReader.tvh(licenseKey) != null
                && evy.xuw(LicenseNotesReader.tvh(licenseKey)) > 0)
            {
                bool blockClient = false;
                string typeName = fkx.yyu(owner);
                IEnumerator<string> iter = SingletonHolder273.wuu(LicenseNotesReader.tvh(licenseKey));
                try
                {
                    while (EnumeratorMoveHelper.qau(iter))
                    {
                        string current = SingletonHolder274.wuw(iter);
                        if (eym.xzy(current, StringResolver.tuz(ConstantsHelper.occ(17351), ResourceTables.GetIntAt(861)), StringComparison.OrdinalIgnoreCase)
                            || eym.xzy(current, typeName, StringComparison.OrdinalIgnoreCase))
                        {
                            blockClient = true;
                            break;
                        }
                    }
                }
                finally
                {
                    // Disposes the enumerator even after the early break.
                    if (iter != null)
                        DisposeHelper.pbw(iter);
                }
                if (!blockClient)
                    return ResultCatalog.NotFound;
            }

            // Limits are checked in order. The first failing result is returned and later limits
            // are never evaluated.
            if (LicenseLimitsReader.twn(licenseKey) != null)
            {
                IEnumerator<Observable> iterator = InstanceHolder426.vsg(LicenseLimitsReader.twn(licenseKey));
                try
                {
                    while (EnumeratorMoveHelper.qau(iterator))
                    {
                        Observable currentLimit = InstanceHolder427.vsi(iterator);
                        CandidateSet candidates = SingletonHolder484.xla(currentLimit, host, owner, target);
                        OperationResult limitResult = SingletonHolder485.xlc(currentLimit, candidates);
                        if (!SingletonHolder376.xcs(limitResult))
                            return limitResult;
                    }
                }
                finally
                {
                    if (iterator != null)
                        DisposeHelper.pbw(iterator);
                }
            }
            // Ok is reached only after every check above passes.
            return ResultCatalog.Ok;
        }

        /// <summary>
        /// 获取授权类的名称
        /// </summary>
        /// <param name="type">授权类的类型</param>
        public static string GetTypeName(System.Type type)
        {
            string licenseClassString = null;
            System.ComponentModel.TypeDescriptionProvider descriptionProvider = fky.yyw(type);
            if (descriptionProvider != null)
            {
                System.ComponentModel.ICustomTypeDescriptor descriptor = fkz.yyy(descriptionProvider, type);
                if (descriptor != null)
                    licenseClassString = fla.yza(descriptor);
            }
            // Falls back to anf.pdk when no descriptor is found or it gives no usable name.
            if (BoolConverter.oys(licenseClassString))
                licenseClassString = anf.pdk(type);
            return licenseClassString;
        }

        /// <summary>
        /// 将多个授权登记对象合并为一个异常
        /// </summary>
		/// <param name="clients">客户端授权登记列表</param>
        public static System.Exception CombineErrors(List<OperationResult> clients)
        {
            List<ErrorInfo> errors = flb.yzc();
            List<OperationResult>.Enumerator iterator = flc.yze(clients);
            try
            {
                while (flg.yzm(ref iterator))
                {
                    OperationResult t = fld.yzg(ref iterator);
                    flf.yzk(errors, fle.yzi(t));
                }
            }
            finally
            {
                // List enumerators are structs, so the helpers take it by ref to advance this same
                // copy. It is disposed even when a helper throws.
                iterator.Dispose();
            }
            return flh.yzo(errors);
        }

        /// <summary>
        /// 向授权客户端轮询类型注册序列号
        /// </summary>
		/// <param name="client">授权客户端对象</param>
        /// <param name="declaringClass">授权类型</param>
        public static void ApplyLicenseBlob(AsymmetricKey client, System.Type declaringClass)
        {
            // Three cases return without writing anything: the type check matches, the client is
            // not an IKeyExport, or fli.yzq reports true.
            if (TypeChecker.txb(declaringClass, null))
                return;
            IKeyExport target = client as IKeyExport;
            if (target == null)
                return;
            if (fli.yzq(target))
                return;
            byte[] regdata = flj.yzs(declaringClass);
            flk.yzu(target, regdata);
        }

        internal static byte[] GetTypeBlob(System.Type client)
        {
            byte[] bits = fll.yzw(client);
            // A type with no blob data fails with an Invalid result instead of returning null.
            if (bits == null)
                throw SingletonHolder364.xbu(ResultCatalog.Invalid, null);
            return fln.zaa(flm.yzy(bits));
        }

    }
}
