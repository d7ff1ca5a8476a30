/*
 * Defines the typed asynchronous operations returned by the managers' Async methods, one class per
 * kind of result: a single object, an array, a record collection, or nothing. Each class hands its
 * callback, user state and ISynchronizeInvoke to AsyncOperation and adds an End method that
 * returns the result of GetResult cast to its own type, or nothing for scheduling. The completing
 * side, such as the EquipmentModelManager callbacks, supplies that result through SetCompleted, so
 * the stored value must match the type its End method casts to. Some classes also keep info flags
 * given at construction.
 */
using System;
using System.ComponentModel;
using Rallatro.Data;
using Rallatro.Interop;

namespace Rallatro.Core {
/// <exclude/>
public class GetCustomerAsyncOperation : AsyncOperation {
	/// <summary>
	/// Like every constructor here it is internal, so only code in the same assembly creates these
	/// operations.
	/// </summary>
	internal GetCustomerAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public Customer EndGet() {
		// A stored result of another type throws InvalidCastException here; a null result casts to
		// null.
		return (Customer)base.GetResult();
	}
}

/// <exclude/>
public class GetCustomerListAsyncOperation : AsyncOperation {
	internal GetCustomerListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public Customer[] EndGetList() {
		return (Customer[])base.GetResult();
	}
}

/// <exclude/>
public class GetNodeAsyncOperation : AsyncOperation {
	/// <summary>
	/// Set once at construction and readable only within the assembly.
	/// </summary>
	internal NodeInfoFlags Flags { get; private set; }

	internal GetNodeAsyncOperation(NodeInfoFlags flags, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
		this.Flags = flags;
	}

	/// <exclude/>
	public Node EndGet() {
		return (Node)base.GetResult();
	}
}

/// <exclude/>
public class GetNodeGroupListAsyncOperation : AsyncOperation {
	internal GetNodeGroupListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public NodeGroup[] EndGet() {
		// This list operation's End method is named EndGet, not EndGetList, yet it still returns
		// an array.
		return (NodeGroup[])base.GetResult();
	}
}

/// <exclude/>
public class GetSupplierAsyncOperation : AsyncOperation {
	internal GetSupplierAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public Supplier EndGet() {
		return (Supplier)base.GetResult();
	}
}

/// <exclude/>
public class GetSupplierListAsyncOperation : AsyncOperation {
	internal GetSupplierListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public Supplier[] EndGetList() {
		return (Supplier[])base.GetResult();
	}
}

/// <exclude/>
public class GetServiceCompanyAsyncOperation : AsyncOperation {
	internal GetServiceCompanyAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public ServiceCompany EndGet() {
		return (ServiceCompany)base.GetResult();
	}
}

/// <exclude/>
public class GetServiceCompanyListAsyncOperation : AsyncOperation {
	internal GetServiceCompanyListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public ServiceCompany[] EndGetList() {
		return (ServiceCompany[])base.GetResult();
	}
}

/// <exclude/>
public class GetEquipmentModelAsyncOperation : AsyncOperation {
	internal GetEquipmentModelAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public EquipmentModel EndGet() {
		// Returns null when GetByIdAsyncCallback found no model in the response, because it
		// completes with a null result in that case.
		return (EquipmentModel)base.GetResult();
	}
}

/// <exclude/>
public class GetEquipmentModelListAsyncOperation : AsyncOperation {
	internal GetEquipmentModelListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public EquipmentModel[] EndGetList() {
		// The array built by GetListAsyncCallback holds one model per response entry, in response
		// order, and may be empty.
		return (EquipmentModel[])base.GetResult();
	}
}

public class GetSensorModelAsyncOperation : AsyncOperation {
	internal GetSensorModelAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	public SensorModel EndGet() {
		return (SensorModel)base.GetResult();
	}
}

public class GetSensorModelListAsyncOperation : AsyncOperation {
	internal GetSensorModelListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	public SensorModel[] EndGetList() {
		return (SensorModel[])base.GetResult();
	}
}

/// <exclude/>
public class GetDeviceAsyncOperation : AsyncOperation {
	/// <exclude/>
	internal DeviceInfoFlags Flags { get; private set; }

	/// <summary>
	/// Takes DeviceInfoFlags ahead of the usual arguments and keeps them on Flags for internal
	/// code.
	/// </summary>
	internal GetDeviceAsyncOperation(DeviceInfoFlags flags, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
		this.Flags = flags;
	}

	/// <exclude/>
	public new Device EndGet() {
		// Declared with new, so a call through GetDeviceAsyncOperation picks this typed version
		// over any same-named inherited member.
		return (Device)base.GetResult();
	}
}

/// <exclude/>
public class GetDeviceListAsyncOperation : AsyncOperation {
	internal GetDeviceListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public Device[] EndGetList() {
		return (Device[])base.GetResult();
	}
}

/// <exclude/>
public class GetDeviceConfigDataAsyncOperation : AsyncOperation {
	internal GetDeviceConfigDataAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public DeviceConfigRecord[] EndGetData() {
		// Returns the stored DeviceConfigRecord array; by array covariance, an array of a derived
		// record type would also pass this cast.
		return (DeviceConfigRecord[])base.GetResult();
	}
}

/// <exclude/>
public class GetDeviceEventsAsyncOperation : AsyncOperation {
	internal GetDeviceEventsAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public DeviceEventRecord[] EndGetEvents() {
		return (DeviceEventRecord[])base.GetResult();
	}
}

/// <exclude/>
public class GetMeasurePointAsyncOperation : AsyncOperation {
	/// <exclude/>
	internal MeasurePointInfoFlags Flags { get; private set; }

	/// <summary>
	/// Same flag-keeping pattern as the device and node operations, here with
	/// MeasurePointInfoFlags.
	/// </summary>
	internal GetMeasurePointAsyncOperation(MeasurePointInfoFlags flags, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
		this.Flags = flags;
	}

	/// <exclude/>
	public new MeasurePoint EndGet() {
		return (MeasurePoint)base.GetResult();
	}
}

/// <exclude/>
public class GetMeasurePointListAsyncOperation : AsyncOperation {
	/// <exclude/>
	internal MeasurePointInfoFlags Flags { get; private set; }

	/// <summary>
	/// The list form keeps its own flags too, unlike the device list operation, which takes none.
	/// </summary>
	internal GetMeasurePointListAsyncOperation(MeasurePointInfoFlags flags, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
		this.Flags = flags;
	}

	/// <exclude/>
	public MeasurePoint[] EndGetList() {
		return (MeasurePoint[])base.GetResult();
	}
}


/// <exclude/>
public class GetMeasurePointElectricPowerAsyncOperation : AsyncOperation {
	internal GetMeasurePointElectricPowerAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public Rallatro.Data.MeasurePointElectricPowerRecordCollection EndGet() {
		// The result is a collection object rather than an array, named with its full namespace.
		return (Rallatro.Data.MeasurePointElectricPowerRecordCollection)base.GetResult();
	}
}


/// <exclude/>
public class ScheduleForcedPollAsyncOperation : AsyncOperation {
	internal ScheduleForcedPollAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
		: base(callback, userState, synchronizeInvoke) {
	}

	/// <exclude/>
	public void EndSchedule() {
		// Returns nothing: the value from GetResult is discarded, and the call is kept so
		// EndSchedule follows the same GetResult path as the typed End methods.
		this.GetResult();
	}
}
}
