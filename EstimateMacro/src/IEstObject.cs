/*
 * Contract for an estimate object holding a list of details; its quantity can be set but its unit
 * rate is read-only.
 */
using System.Collections.Generic;

namespace EstimateMacro
{
	public interface IEstObject
	{
		List<IEstDetail> Details { get; }		
		string ID { get; }
		double Quantity { get; set; }
		double UnitRate { get; }
		string Name { get; }
		void AddDetail(IEstDetail detail);
		void RemoveDetail(IEstDetail detail);
		void AddDetail(int index, IEstDetail detail);
		void ReplaceDetail(IEstDetail oldDetail, IEstDetail newDetail);		
	}
}
