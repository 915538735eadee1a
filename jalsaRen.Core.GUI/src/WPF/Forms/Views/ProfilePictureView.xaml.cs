using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using jalsaRen.Core.GUI.WPF.Forms.Models;

namespace jalsaRen.Core.GUI.WPF.Forms.Views
{
	/// <summary>
	/// This view requires a ProfilePictureViewModel as the DataContext.
	/// </summary>
	public partial class ProfilePictureView : UserControl
	{
		public ProfilePictureView()
		{
			InitializeComponent();

			// Moves the AnimateFill subscription along with the DataContext so an old view model
			// no longer drives this view after being replaced.
			DataContextChanged += (sender, e) =>
			{
				if (e.OldValue is ProfilePictureViewModel oldVm)
					oldVm.AnimateFill -= OnAnimatePictureFill;

				if (e.NewValue is ProfilePictureViewModel newVm)
					newVm.AnimateFill += OnAnimatePictureFill;
			};
		}

		private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			(DataContext as ProfilePictureViewModel)?.RefreshMenuItems();
		}

		private void OnAnimatePictureFill(object sender, ProfilePictureViewModel.AnimationArgs e)
		{
			const int AnimationMs = 350;
			var duration = TimeSpan.FromMilliseconds(AnimationMs);

			var storyboard = new Storyboard
			{
				Duration = duration,
				BeginTime = TimeSpan.Zero
			};

			// Nothing to animate when either side has no brush; the storyboard is then left unset
			// on the args.
			if (e.InitialBrush == null || e.FinalBrush == null) return;

			if (e.InitialBrush is SolidColorBrush initialBackgroundColor &&
			    e.FinalBrush is SolidColorBrush finalBackgroundColor)
			{
				// animate background color change
				if (initialBackgroundColor.Color == finalBackgroundColor.Color) return;

				var backgroundColorAnimation = new ColorAnimation(
					initialBackgroundColor.Color, finalBackgroundColor.Color, duration);

				Storyboard.SetTarget(backgroundColorAnimation, PictureContainer);
				Storyboard.SetTargetProperty(backgroundColorAnimation, new PropertyPath("Fill.Color"));

				storyboard.Children.Add(backgroundColorAnimation);
			}
			else if (e.InitialBrush is ImageBrush or DrawingBrush && e.FinalBrush is ImageBrush or DrawingBrush)
			{
				// fade from old image to new image

				PictureContainerAnimationHelper.Fill = e.InitialBrush;
				PictureContainerAnimationHelper.Visibility = Visibility.Visible;

				var opacityAnimation = new DoubleAnimation(1, 0, duration);

				Storyboard.SetTarget(opacityAnimation, PictureContainerAnimationHelper);
				Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));

				storyboard.Children.Add(opacityAnimation);

				// hide PictureContainerAnimationHelper after
				// the animation has completed, to emulate FillBehavior="Stop"
				// (which we cannot use because it would stop the animation
				//  in PictureContainer as well - which we need to keep running)

				void OnCompleted(object s, System.EventArgs args)
				{
					PictureContainerAnimationHelper.Visibility = Visibility.Hidden;
					opacityAnimation.Completed -= OnCompleted;
				}

				opacityAnimation.Completed += OnCompleted;
			}
			else if (e.InitialBrush.GetType() != e.FinalBrush.GetType())
			{
				// True only for image to solid colour; solid colour to image gives false, and the
				// helper then carries the incoming image.
				var initialIsImage = e.InitialBrush is ImageBrush or DrawingBrush && e.FinalBrush is SolidColorBrush;
				PictureContainerAnimationHelper.Fill = initialIsImage
					? e.InitialBrush
					: e.FinalBrush;

				// When the image is incoming, the helper fades it in over the old colour, so the
				// view model is told the animation runs before the fill changes.
				if (!initialIsImage)
					e.AnimationType = ProfilePictureViewModel.AnimationArgs.AnimationTypes.AnimationBeforeChange;
				
				PictureContainerAnimationHelper.Visibility = Visibility.Visible;

				// fade from old image to new image

				var opacityAnimation = new DoubleAnimation(initialIsImage ? 1 : 0, initialIsImage ? 0 : 1, duration);

				Storyboard.SetTarget(opacityAnimation, PictureContainerAnimationHelper);
				Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));

				storyboard.Children.Add(opacityAnimation);

				// The label fades opposite to the helper: it appears as the image leaves and
				// disappears as the image arrives.
				var offsetAnimation = new DoubleAnimation(initialIsImage ? 0 : 1, initialIsImage ? 1 : 0, duration);

				Storyboard.SetTarget(offsetAnimation, Label);
				Storyboard.SetTargetProperty(offsetAnimation, new PropertyPath("Opacity"));

				storyboard.Children.Add(offsetAnimation);

				// hide PictureContainerAnimationHelper after
				// the animation has completed, to emulate FillBehavior="Stop"
				// (which we cannot use because it would stop the animation
				//  in PictureContainer as well - which we need to keep running)

				void OnCompleted(object s, System.EventArgs args)
				{
					PictureContainerAnimationHelper.Visibility = Visibility.Hidden;
					opacityAnimation.Completed -= OnCompleted;
				}

				opacityAnimation.Completed += OnCompleted;
			}

			// Returning without a storyboard leaves e.Storyboard untouched when no branch added an
			// animation.
			if (storyboard.Children.Count == 0) return;
			
			// The storyboard is handed back to the caller, which starts it.
			e.Storyboard = storyboard;
		}
	}
}
