// Stand-in for the EnhancedScroller plug-in (EnhancedUI.EnhancedScroller; not here): ReloadData asks
// the delegate for the cells and makes a view for each, reusing recycled views of the same
// identifier. With no viewport to measure, every cell is visible, from the first one.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public class EnhancedScrollerCellView : MonoBehaviour
	{
		public string cellIdentifier;
		public int cellIndex;
		public int dataIndex;
		public bool active;

		// Overridden by views that redraw their content from dataIndex.
		public virtual void RefreshCellView()
		{
		}
	}

	public class EnhancedScroller : MonoBehaviour
	{
		public IEnhancedScrollerDelegate Delegate;
		public float ScrollPosition;

		private readonly List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
		private readonly List<EnhancedScrollerCellView> recycledCellViews = new List<EnhancedScrollerCellView>();
		private int startCellViewIndex;

		public int StartCellViewIndex
		{
			get { return startCellViewIndex; }
		}

		public void ReloadData(float scrollPositionFactor = 0f)
		{
			foreach (EnhancedScrollerCellView view in activeCellViews)
			{
				view.active = false;
				view.gameObject.SetActive(false);
				recycledCellViews.Add(view);
			}
			activeCellViews.Clear();
			startCellViewIndex = 0;
			// The scrollPositionFactor argument is ignored and the position always goes back to 0,
			// whereas EnhancedScroller scrolls to that fraction of its content.
			ScrollPosition = 0f;
			if (Delegate == null)
			{
				return;
			}
			// GetCellViewSize is never asked here, unlike EnhancedScroller, which sizes each cell
			// with it; every cell gets a view, and its cellIndex equals its dataIndex.
			int count = Delegate.GetNumberOfCells(this);
			for (int dataIndex = 0; dataIndex < count; dataIndex++)
			{
				EnhancedScrollerCellView view = Delegate.GetCellView(this, dataIndex, dataIndex);
				if (view == null)
				{
					continue;
				}
				view.dataIndex = dataIndex;
				view.cellIndex = dataIndex;
				view.active = true;
				view.transform.SetParent(transform, false);
				view.gameObject.SetActive(true);
				activeCellViews.Add(view);
			}
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			string identifier = cellPrefab.cellIdentifier;
			for (int i = 0; i < recycledCellViews.Count; i++)
			{
				if (recycledCellViews[i] != null && recycledCellViews[i].cellIdentifier == identifier)
				{
					EnhancedScrollerCellView reused = recycledCellViews[i];
					recycledCellViews.RemoveAt(i);
					return reused;
				}
			}
			EnhancedScrollerCellView made = Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
			made.cellIdentifier = identifier;
			return made;
		}

		public EnhancedScrollerCellView GetCellViewAtDataIndex(int dataIndex)
		{
			foreach (EnhancedScrollerCellView view in activeCellViews)
			{
				if (view.dataIndex == dataIndex)
				{
					return view;
				}
			}
			return null;
		}

		public void RefreshActiveCellViews()
		{
			foreach (EnhancedScrollerCellView view in activeCellViews)
			{
				view.RefreshCellView();
			}
		}
	}
}
