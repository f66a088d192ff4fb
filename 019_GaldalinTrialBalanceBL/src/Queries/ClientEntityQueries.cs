/*
 * Instance methods pass client lookups to the injected client data queries and build client
 * entities through the entity factory, one per data model for a file room. The two static helpers
 * call AutoAppProxy directly. They catch any exception, trace it and show an error box labelled
 * with the calling function's name, then return their initial value.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Queries
{
    public class ClientEntityQueries : IClientEntityQueries
    {
        private readonly IClientDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;

        public ClientEntityQueries(IClientDataQueries dataQueries, IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _entityFactory = entityFactory;
        }

        public ClientDataModel GetDataModel(ClientGuid clientGuid)
        {
            return _dataQueries.Get(clientGuid);
        }

        public IClientEntity Get(ClientGuid clientGuid)
        {
            // The entity is built from the GUID alone by the factory, without first loading a data
            // model through _dataQueries.
            return _entityFactory.CreateClient(clientGuid);
        }

        public List<IClientEntity> GetAllFileRoomClients(FileRoomGuid lfrGuid)
        {
            return _dataQueries.GetAll(lfrGuid).Select(clientDataModel => _entityFactory.CreateClient(clientDataModel)).ToList();
        }

        [Obsolete]
        public static string GetClientInfo(ClientGuid clientGuid, ClientInfoIndex eInfoWanted)
        {
            var result = string.Empty;
            try
            {
                // The enum is cast to int to choose which piece of client info to fetch. If the
                // call throws, result keeps its empty-string start value.
                result = Convert.ToString(AutoAppProxy.GetClientInfoByClientGUID(clientGuid, (int)eInfoWanted));
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }

            return result;
        }

        [Obsolete]
        public static OrderedDictionary GetBinderList(ClientGuid clientGuid)
        {
            OrderedDictionary result = null;

            try
            {
                //initialze the value to return
                result = null;

                //get the binder information
                string[,] arryResult = AutoAppProxy.GetBinderCollection(clientGuid);

                // A null array leaves result null, so callers get null both when no binder
                // collection comes back and when the call throws.
                if (arryResult != null)
                {
                    // The 2-D string array is converted into an OrderedDictionary, which keeps its
                    // entries in insertion order.
                    result = ArrayHelper.Convert2DArray2Collection(arryResult);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }

            return result;
        }
    }
}
