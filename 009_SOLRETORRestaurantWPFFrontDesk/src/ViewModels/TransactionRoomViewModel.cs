/*
 * Holds the customer and room-fee details of one transaction room for data binding, and raises a
 * property-change notification on each setter so bound controls refresh. The constructor fills
 * RoomFeePlans from the domain service first, so the plan list is ready before anything else runs.
 * A caller then sets TransactionId and calls GetTransactionInfo. That method copies the
 * transaction's fields into the properties and picks the matching plan out of the already-loaded
 * list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.ReadModel.Entities;
using System.ComponentModel.Composition;




namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    /// <summary>
    /// With a shared creation policy, the container gives every importer the same instance, so
    /// values such as TransactionId carry over between uses.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TransactionRoomViewModel : ViewModelBase {
        private string _manualNumber;

        private string _customerName;

        private int _customerCount;

        private string _customerPhone;

        private string _customerCompany;

        private string _remark;

        private string _roomTitle;

        private RoomFeePlan _selectedRoomFeePlan;
        /// <summary>
        /// An integer code copied from the transaction room record; it becomes 0 when the record
        /// has no value.
        /// </summary>
        private int _roomFeeType;

        /// <summary>
        /// Filled once in the constructor; GetTransactionInfo searches this list for
        /// SelectedRoomFeePlan, so it must be loaded first.
        /// </summary>
        public ObservableCollection<RoomFeePlan> RoomFeePlans { get; set; }

        
        /// <summary>
        /// Key that GetTransactionInfo reads; it must be set before that method is called.
        /// </summary>
        public Guid TransactionId { get; set; }

        public Guid TransRoomId { get; set; }

        public ICommand OKCommand { get; private set; }

        public  ICommand CancelCommand { get; private set; }

        public string ManualNumber {
            get {
                return _manualNumber;
            }
            set {
                _manualNumber = value;
                // The string must match the property name exactly, or bound controls will not
                // refresh; the same holds for every setter below.
                this.NotifyPropertyChanged("ManualNumber");
            }
        }

        public string CustomerName {
            get {
                return _customerName;
            }
            set {
                _customerName = value;
                this.NotifyPropertyChanged("CustomerName");
            }
        }

        public int CustomerCount {
            get {
                return _customerCount;
            }
            set {
                _customerCount = value;
                this.NotifyPropertyChanged("CustomerCount");
            }
        }

        public string CustomerPhone {
            get {
                return _customerPhone;
            }
            set {
                _customerPhone = value;
                this.NotifyPropertyChanged("CustomerPhone");
            }
        }

        public string CustomerCompany {
            get {
                return _customerCompany;
            }
            set {
                _customerCompany = value;
                this.NotifyPropertyChanged("CustomerCompany");
            }
        }

        public string Remark {
            get {
                return _remark;
            }
            set {
                _remark = value;
                this.NotifyPropertyChanged("Remark");
            }
        }

        public string RoomTitle {
            get {
                return _roomTitle;
            }
            set {
                _roomTitle = value;
                this.NotifyPropertyChanged("RoomTitle");
            }
        }
        
        public RoomFeePlan SelectedRoomFeePlan {
            get {
                return _selectedRoomFeePlan;
            }
            set {
                _selectedRoomFeePlan = value;
                this.NotifyPropertyChanged("SelectedRoomFeePlan");
            }
        }

        public int RoomFeeType
        {
            get { return _roomFeeType; }
            set { _roomFeeType = value;
            this.NotifyPropertyChanged("RoomFeeType");}
        }

        public Guid RoomId { get; set; }
		[ImportingConstructor]
        public TransactionRoomViewModel()
        {
            this.RoomFeePlans = new ObservableCollection<RoomFeePlan>();
            this.OKCommand = new DelegateCommand<object>(OKClick);
            this.CancelCommand = new DelegateCommand<object>(CancelClick);

            // Loading plans here means the list already exists when GetTransactionInfo tries to
            // select from it.
            this.GetAllRoomFeePlan();
        }

        private void OKClick(object o)
        {
            
        }

        private void CancelClick(object o)
        {
           
        }

      

       

        public void GetTransactionInfo()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    SOLRETOR.Restaurant.ReadModel.Entities.Transaction t = domainService.GetTransactionById(TransactionId);
                    this.CustomerCompany = t.CustomerCompany;
                    // A missing customer count is shown as 1 rather than 0.
                    this.CustomerCount = t.CustomerCount.GetValueOrDefault(1);
                    this.CustomerName = t.CustomerName;
                    this.CustomerPhone = t.CustomerPhone;
                    this.ManualNumber = t.ManualNumber;
                    this.Remark = t.Remark;
                    // First() throws InvalidOperationException if the transaction has no rooms;
                    // only the first room's fee data is used.
                    var entitiesTransRoom = domainService.GetTransactionRoomByTransId(TransactionId).First();
                    this.RoomFeeType = entitiesTransRoom.RoomFeeType ?? 0;
                    // Matches by plan id against the loaded list; if no plan matches, or the list
                    // is empty, the selection becomes null.
                    this.SelectedRoomFeePlan = this.RoomFeePlans.FirstOrDefault(g => g.RoomFeePlanId == entitiesTransRoom.RoomFeePlanId);

                });
            
            
        }

        private void GetAllRoomFeePlan()
        {
          DoaminServiceAgencyFactory.UsingFactory(domainService=>{
              // Clearing first keeps a repeated load from adding duplicate plans.
              this.RoomFeePlans.Clear();
              foreach (var item in domainService.GetAllRoomFeePlan())
              {
                  this.RoomFeePlans.Add(item);
              }
          });
        }
    }
}
