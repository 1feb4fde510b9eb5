/*
 * A horizontal loop scroll rect. It measures items by preferred width plus spacing and maps
 * offsets onto negative x. As the view passes the content edges, it adds or removes cells at each
 * end. Awake logs an error for any grid constraint other than FixedRowCount.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	[AddComponentMenu("Layout/Extensions/Vertical Scroll Snap"), RequireComponent(typeof(RectTransform))]
	public class LoopHorizontalScrollRect : LoopScrollRect
	{
		protected override float GetSize(RectTransform item)
		{
			return LayoutUtility.GetPreferredWidth(item) + this.contentSpacing;
		}

		protected override float GetDimension(Vector2 vector)
		{
			return vector.x;
		}

		protected override Vector2 GetVector(float value)
		{
			return new Vector2(-value, 0f);
		}

		protected override void Awake()
		{
			base.Awake();
			this.directionSign = 1;

			GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
			if (grid != null && grid.constraint != GridLayoutGroup.Constraint.FixedRowCount)
			{
				LogSystem.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}	
		/// <summary>
		/// Adding an item raises the threshold to 1.1 times its size; for example, a 100-wide item
		/// gives a threshold of 110. An end item is deleted only when the view sits more than the
		/// threshold inside the content, so a freshly added item is not removed again straight
		/// away.
		/// </summary>
		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			if (viewBounds.max.x > contentBounds.max.x)
			{
				var size = this.NewItemAtEnd();
				if (size > 0)
				{
					if (this.threshold < size)
					{
						this.threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.max.x < contentBounds.max.x - threshold)
			{
				var size = this.DeleteItemAtEnd();
				if (size > 0)
				{
					changed = true;
				}
			}

			if (viewBounds.min.x < contentBounds.min.x)
			{
				var size = this.NewItemAtStart();
				if (size > 0)
				{
					if (this.threshold < size)
					{
						this.threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.min.x > contentBounds.min.x + threshold)
			{
				var size = this.DeleteItemAtStart();
				if (size > 0)
				{
					changed = true;
				}
			}


			return changed;
		}
	}
}
