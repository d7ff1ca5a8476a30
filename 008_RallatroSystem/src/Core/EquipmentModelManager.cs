/*
 * Creates and fetches EquipmentModel objects for one server. Each fetch builds a typed operation,
 * starts a server request with a numeric request code and a serialized parameter bag, and passes
 * the operation along as the request's user state. The matching private callback takes it back,
 * deserializes the response into EquipmentModel instances and completes the operation with either
 * the result or the caught exception. GetById and GetList start the asynchronous form with no
 * callback and call its End method right away.
 */
using System;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Serialization;

namespace Rallatro.Core {
	public class EquipmentModelManager : ServerObject {
		internal EquipmentModelManager(RallatroServer server)
			: base(server) {
		}

		public EquipmentModel NewEquipmentModel(string title, EquipmentType type) {
			return new EquipmentModel(title, type, this.Server);
		}

		public EquipmentModel GetById(int id) {
			var operation = this.GetByIdAsync(id, null, null);
			return operation.EndGet();
		}

		public GetEquipmentModelAsyncOperation GetByIdAsync(int id, AsyncOperationCallback callback, object userState) {
			if (id <= 0)
				throw new ArgumentException("Идентификатор модели оборудования задан неверно.", "id");

			GetEquipmentModelRequestParameters requestParams = new GetEquipmentModelRequestParameters();
			requestParams.Id = id;

			// The operation is created before the request starts so it can travel as user state;
			// if starting the request throws, the operation is cleaned up, the same exception is
			// rethrown and the caller never receives the operation.
			GetEquipmentModelAsyncOperation result = new GetEquipmentModelAsyncOperation(callback, userState, Server.SynchronizeInvoke);
			try {
				this.Server.ExecuteRequestAsyncInternal(
					20304,
					SerializationHelper.ToPropertyBag(requestParams),
					new AsyncOperationCallback(this.GetByIdAsyncCallback),
					result
				);
			} catch {
				result.Cleanup();
				throw;
			}

			return result;
		}

		private void GetByIdAsyncCallback(AsyncOperation asyncOperation) {
			var operation = (GetEquipmentModelAsyncOperation)asyncOperation.UserState;

			EquipmentModel equipmentModel = null;
			try {
				// The callback's own argument is the request operation, ended here to get the
				// response bag; a failure in ending, deserializing or building is caught and
				// completes the waiting operation with that exception.
				PropertyBag responseParams = ((ExecuteRequestAsyncOperation)(object)asyncOperation).EndExecuteRequest();
				var specificResponseParams = (GetEquipmentModelResponseParameters)SerializationHelper.FromPropertyBag(responseParams);

				// A response without a model completes the operation successfully with null, so
				// GetById returns null for it rather than throwing.
				if (specificResponseParams.EquipmentModel != null)
					equipmentModel = new EquipmentModel(
						specificResponseParams.EquipmentModel.Id,
						specificResponseParams.EquipmentModel.Title,
						specificResponseParams.EquipmentModel.CalibrationInterval,
						specificResponseParams.EquipmentModel.Type,
						specificResponseParams.EquipmentModel.SystemTypeMask,
						this.Server
					);
			} catch (Exception exception) {
				operation.SetCompleted(exception, null);
				return;
			}
			// Completion on success sits outside the try, so an exception thrown by SetCompleted
			// itself is not caught and cannot trigger a second completion.
			operation.SetCompleted(null, equipmentModel);
		}

		public EquipmentModel[] GetList() {
			var operation = this.GetListAsync(null, null);
			return operation.EndGetList();
		}

		public GetEquipmentModelListAsyncOperation GetListAsync(AsyncOperationCallback callback, object userState) {
			GetEquipmentModelListAsyncOperation result = new GetEquipmentModelListAsyncOperation(callback, userState, Server.SynchronizeInvoke);
			try {
				this.Server.ExecuteRequestAsyncInternal(
					20305,
					new PropertyBag(),
					new AsyncOperationCallback(this.GetListAsyncCallback),
					result
				);
			} catch {
				result.Cleanup();
				throw;
			}

			return result;
		}

		private void GetListAsyncCallback(AsyncOperation asyncOperation) {
			var operation = (GetEquipmentModelListAsyncOperation)asyncOperation.UserState;

			EquipmentModel[] array;
			try {
				PropertyBag responseParams = ((ExecuteRequestAsyncOperation)(object)asyncOperation).EndExecuteRequest();
				var specificResponseParams = (GetEquipmentModelListResponseParameters)SerializationHelper.FromPropertyBag(responseParams);

				// Builds one EquipmentModel per response entry in the same order; an empty list
				// gives an empty array, and a null list throws inside the try, which completes the
				// operation with that exception.
				array = new EquipmentModel[specificResponseParams.List.Length];
				for (int i = 0; i < specificResponseParams.List.Length; ++i) {
					array[i] = new EquipmentModel(
						specificResponseParams.List[i].Id,
						specificResponseParams.List[i].Title,
						specificResponseParams.List[i].CalibrationInterval,
						specificResponseParams.List[i].Type,
						specificResponseParams.List[i].SystemTypeMask,
						this.Server
					);
				}
			} catch (Exception exception) {
				operation.SetCompleted(exception, null);
				return;
			}
			operation.SetCompleted(null, array);
		}

		/// <exclude/>
		[CLSCompliant(false)]
		[Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
		public EquipmentModel[] __CreateEquipmentModelArrayInternal(EquipmentModelObject[] equipmentModels) {
			if (equipmentModels == null)
				throw new ArgumentNullException("equipmentModels");

			EquipmentModel[] result = new EquipmentModel[equipmentModels.Length];
			for (int i = 0; i < equipmentModels.Length; ++i) {
				result[i] = new EquipmentModel(
					equipmentModels[i].Id,
					equipmentModels[i].Title,
					equipmentModels[i].CalibrationInterval,
					equipmentModels[i].Type,
					equipmentModels[i].SystemTypeMask,
					this.Server
				);
			}
			return result;
		}
	}
}
