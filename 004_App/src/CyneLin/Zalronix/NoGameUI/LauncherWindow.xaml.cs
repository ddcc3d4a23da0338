/*
 * Hosts the launcher shell: a top menu, a play button and one content area whose view each Show
 * method replaces through SetContent. On startup a registry marker picks the mode. The first run
 * shows the intro, and later runs show the home view. Top-menu indices 0–3 open home, setup, games
 * and settings, and the games view opens one info pager per game that returns to the list when
 * closed. Outside the intro, the play button leads from grades to topics to a game. LaunchGame
 * records the monitor the window is on, closes the launcher and starts the game with the chosen
 * topic id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Audio;
using Core;
using Game;
using Microsoft.Win32;

namespace CyneLin.Zalronix.NoGameUI
{
    /// <summary>
    /// Interaction logic for LauncherWindow.xaml
    /// </summary>
    public partial class LauncherWindow : Window
    {
        public LauncherWindow()
        {
            InitializeComponent();
            introLabel.Text = "Welcome to Zalronix!";
            versionLabel.Text = string.Format("Version {0}", "1.10.0.0");
            // The year range is built at runtime, so it always ends at the current year.
            copyLabel.Text = string.Format("© {0} Zalronix OOD. All rights reserved", "2013-" + DateTime.Now.Year);
            topMenu.ButtonClick += topMenu_ButtonClick;

            // In intro mode the top menu is hidden and the play button reads "Continue", so
            // playButton_Click pages through the intro instead of starting game selection.
            if (CheckForIntro())
            {
                playButton.Content = "Continue";
                topMenu.Visibility = Visibility.Collapsed;
                introLabel.Visibility = Visibility.Visible;
                ShowIntro();
            }
            else
            {
                topMenu.Visibility = Visibility.Visible;
                introLabel.Visibility = Visibility.Collapsed;
                playButton.Content = "Play";
                ShowHome();
            }
        }

        /// <summary>
        /// Returns true on the first run and false once the marker has been stored. It writes the
        /// marker on every call, so only the first call on a profile returns true. Any registry
        /// error is logged and leaves the result true, so the intro shows again.
        /// </summary>
        private bool CheckForIntro()
        {
            var result = true;

            try
            {
                // CreateSubKey opens the key, or creates it when it is missing, so reading works
                // the same on a first run.
                using (var key = Registry.CurrentUser.CreateSubKey("Software\\Zalronix\\Intro"))
                {
                    if (key != null)
                    {
                        var original = key.GetValue(string.Empty);

                        // Equals(1) compares against a boxed int, so only an integer 1 counts; a
                        // string "1" or any other number keeps the intro on.
                        if (original != null && original.Equals(1))
                        {
                            result = false;
                        }

                        // The marker is written even when it was already set, so the next launch
                        // goes straight to the home view.
                        key.SetValue(string.Empty, 1);
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogError(e);
            }

            return result;
        }

        /// <summary>
        /// Maps menu index 0 to home, 1 to setup, 2 to games and 3 to settings; any other index
        /// throws.
        /// </summary>
        private void topMenu_ButtonClick(object sender, MenuEventArgs e)
        {
            switch (e.ButtonIndex)
            {
                case 0:
                    ShowHome();
                    break;

                case 1:
                    ShowSetup();
                    break;

                case 2:
                    ShowGames();
                    break;

                case 3:
                    ShowSettings();
                    break;

                default:
                    throw new InvalidOperationException("Invalid button index");
            }
        }

        /// <summary>
        /// Sets the preferrable monitor for the game to be launched into
        /// </summary>
        private void SetMonitorPreference()
        {
            try
            {
                // The handle is zero until the window has been created, and then the preference is
                // left unchanged.
                var handle = new WindowInteropHelper(this).Handle;

                if (handle != IntPtr.Zero)
                {
                    // Screen.FromHandle picks the monitor holding the largest part of the window,
                    // and its device name becomes the game's preferred adapter.
                    var screen = System.Windows.Forms.Screen.FromHandle(handle);
                    MainGame.PreferredAdapterName = screen.DeviceName;
                }
            }
            catch (Exception e)
            {
                Log.LogWarning("Failed to set monitor preference", e);
            }
        }

        /// <summary>
        /// The button has two roles, chosen by whether the top menu is visible: start grade
        /// selection, or advance the intro.
        /// </summary>
        private void playButton_Click(object sender, RoutedEventArgs e)
        {
            // When we're not on the intro screen we need to proceed with game selection
            if (topMenu.Visibility == Visibility.Visible)
            {
                ShowGrades();
                return;
            }

            // When we are just browsing the intro and click on the close button we need to toggle to the home page
            var intro = content.Content as Intro;

            // This does nothing when the content is not an Intro. When TryNextPage returns false,
            // the window leaves intro mode and restores the normal menu and button state.
            if (intro != null && !intro.TryNextPage())
            {
                topMenu.Visibility = Visibility.Visible;
                introLabel.Visibility = Visibility.Collapsed;
                playButton.Content = "Play";
                // Selecting menu index 2 routes through topMenu_ButtonClick to ShowGames, so
                // leaving the intro lands on the games list.
                topMenu.SimulateButtonClick(2);
            }
        }

        /// <summary>
        /// The main method for navigation.
        /// Removes the old content and sets the new content of the layout.
        /// </summary>
        private void SetContent(FrameworkElement element)
        {
            // Every navigation goes through here, and the previous view is dropped along with the
            // handlers attached to it.
            content.Content = element;
        }

        private void ShowHome()
        {
            var home = new Home();

            // Home button 0 selects the setup menu entry (index 1), and any other button selects
            // games (index 2), so the menu and the content stay in step.
            home.ButtonClick += (sender, e) =>
            {
                if (e.ButtonIndex == 0)
                {
                    topMenu.SimulateButtonClick(1);
                }
                else
                {
                    topMenu.SimulateButtonClick(2);
                }
            };

            SetContent(home);
            playButton.Visibility = Visibility.Visible;
        }

        private void ShowIntro()
        {
            // The first-run intro shows the same three setup images as ShowSetup, but in an Intro,
            // which playButton_Click advances.
            var intro = new Intro();
            intro.AddPage(new Image { Source = GetInfoImage("info_kinect_1.jpg") });
            intro.AddPage(new Image { Source = GetInfoImage("info_kinect_2.jpg") });
            intro.AddPage(new Image { Source = GetInfoImage("info_kinect_3.jpg") });
            SetContent(intro);
        }

        private void ShowSetup()
        {
            // With the close button hidden, no CloseClick handler is attached; the user leaves
            // setup through the top menu.
            var pager = new Pager { IsClosable = false };
            pager.AddPage(new Image { Source = GetInfoImage("info_kinect_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_kinect_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_kinect_3.jpg") });

            SetContent(pager);
            playButton.Visibility = Visibility.Visible;
        }

        private void ShowSettings()
        {
            var settings = new Settings();
            SetContent(settings);
        }

        private void ShowGames()
        {
            var games = new Games();

            // Game indices 0–5 each open that game's info pager, and any other index throws.
            games.GameClick += (sender, e) =>
            {
                switch (e.GameIndex)
                {
                    case 0:
                        ShowBalloons();
                        break;

                    case 1:
                        ShowSorting();
                        break;

                    case 2:
                        ShowFootball();
                        break;

                    case 3:
                        ShowEvents();
                        break;

                    case 4:
                        ShowBaskets();
                        break;

                    case 5:
                        ShowRoutes();
                        break;

                    default:
                        throw new InvalidOperationException("Invalid game index");
                }
            };

            SetContent(games);
            playButton.Visibility = Visibility.Visible;
        }

        private void ShowBalloons()
        {
            var pager = new Pager();
            // Closing any game's info pager rebuilds the games list with a fresh Games view.
            pager.CloseClick += (s, e) => ShowGames();
            pager.AddPage(new Image { Source = GetInfoImage("info_balloons_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_balloons_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_balloons_3.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_balloons_4.jpg") });
            SetContent(pager);
        }

        private void ShowSorting()
        {
            var pager = new Pager();
            pager.CloseClick += (s, e) => ShowGames();
            pager.AddPage(new Image { Source = GetInfoImage("info_sorting_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_sorting_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_sorting_3.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_sorting_4.jpg") });
            SetContent(pager);
        }

        private void ShowFootball()
        {
            var pager = new Pager();
            pager.CloseClick += (s, e) => ShowGames();
            pager.AddPage(new Image { Source = GetInfoImage("info_football_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_football_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_football_3.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_football_4.jpg") });
            SetContent(pager);
        }

        private void ShowEvents()
        {
            var pager = new Pager();
            pager.CloseClick += (s, e) => ShowGames();
            pager.AddPage(new Image { Source = GetInfoImage("info_events_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_events_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_events_3.jpg") });
            SetContent(pager);
        }

        private void ShowBaskets()
        {
            var pager = new Pager();
            pager.CloseClick += (s, e) => ShowGames();
            pager.AddPage(new Image { Source = GetInfoImage("info_baskets_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_baskets_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_baskets_3.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_baskets_4.jpg") });
            SetContent(pager);
        }

        private void ShowRoutes()
        {
            var pager = new Pager();
            pager.CloseClick += (s, e) => ShowGames();
            pager.AddPage(new Image { Source = GetInfoImage("info_routes_1.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_routes_2.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_routes_3.jpg") });
            pager.AddPage(new Image { Source = GetInfoImage("info_routes_4.jpg") });
            SetContent(pager);
        }

        private void ShowGrades()
        {
            // This runs before Grades2 is constructed.
            Program.InitializeContent();

            var grades = new Grades2();
            // Selecting menu index 0 runs ShowHome, which sets home content and shows the play
            // button. It must come before SetContent and the Hidden assignment, or the home view
            // would replace the grades view.
            topMenu.SimulateButtonClick(0);

            grades.ThemeClick += (s, e) => ShowTopics(e.ViewModel);
            SetContent(grades);
            playButton.Visibility = Visibility.Hidden;
        }

        private void ShowTopics(MasterThemeViewModel theme)
        {
            var topics = new Topics(theme);
            topics.CloseClick += (s, e) => ShowGrades();
            // The chosen game's UniqueId is passed on as the topic id used to start the game.
            topics.GameClick += (s, e) => LaunchGame(e.ViewModel.UniqueId);
            SetContent(topics);
        }

        private void LaunchGame(string topicId)
        {
            // This runs before Close, because the window handle it reads is no longer valid once
            // the window has closed.
            SetMonitorPreference();

            Close();

            // Launch the game!
            Program.StartFromCommandLine(topicId);
        }

        /// <summary>
        /// Loads an image from the app directory's Content/Launcher folder under a fixed "uk"
        /// segment. A null or empty name throws, because that check sits outside the try. Any load
        /// error is only logged, and the BitmapImage is still returned, so the UI gets an image
        /// that may be blank rather than an exception.
        /// </summary>
        private static BitmapImage GetInfoImage(string imagePath)
        {
            if (String.IsNullOrEmpty(imagePath))
            {
                throw new ArgumentException("Image path cannot be null or empty");
            }

            var result = new BitmapImage();

            try
            {
                var uri = new Uri(string.Format("{0}/Content/Launcher/{1}/{2}",
                    CoreHelpers.GetAppDirectory(), "uk", imagePath));

                // BeginInit and EndInit bracket the UriSource assignment; the image loads its
                // source when EndInit runs.
                result.BeginInit();
                result.UriSource = uri;
                result.EndInit();
            }
            catch (Exception e)
            {
                Log.LogError(e);
            }

            return result;
        }
    }
}
