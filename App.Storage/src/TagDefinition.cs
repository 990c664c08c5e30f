using System;
namespace App.Storage
{
    /// <summary>
    /// 태그 정의 데이터 클래스
    /// </summary>
    internal class TagDefinition
    {
        #region ▶ 열거형

        /// <summary>
        /// 태그 종류
        /// </summary>
        public enum TagKind : int
        {
            /// <summary>
            /// Zero is the default of any uninitialised TagKind value, even though the constructor
            /// picks Input.
            /// </summary>
            Undefined = 0,
            Input = 1,
            Output = 2,
            Memory = 3,
            Part = 4,
            Assembly = 5,
            Drawing = 6,
            Common = 7,
            Generated = 8,
        }

        #endregion

        #region ▶ 필드

        /// <summary>
        /// 태그 명칭
        /// </summary>
        private string name;

        /// <summary>
        /// 태그 설명
        /// </summary>
        private string comment;

        /// <summary>
        /// 태그 종류
        /// </summary>
        private TagKind kind;

        /// <summary>
        /// 주소
        /// </summary>
        private string address;

        /// <summary>
        /// 데이터 타입 명칭
        /// </summary>
        private string dataTypeName;

        /// <summary>
        /// 길이
        /// </summary>
        private int length;

        /// <summary>
        /// 단위
        /// </summary>
        private string unit;

        /// <summary>
        /// 그룹
        /// </summary>
        private string group;

        #endregion

        #region ▶ 생성자

        /// <summary>
        /// 생성자
        /// </summary>
        public TagDefinition()
        {
            // Text fields start empty rather than null. The setters accept null, so readers can
            // count on non-null values only until a caller assigns null.
            this.name = string.Empty;
            this.comment = string.Empty;
            // A new definition starts as Input, not as Undefined, the zero value of TagKind, so
            // code that leaves Kind unset gets an input tag.
            this.kind = TagKind.Input;
            this.address = string.Empty;
            this.dataTypeName = string.Empty;
            this.length = 0;
            this.unit = string.Empty;
            this.group = string.Empty;
        }

        #endregion

        #region ▶ 속성

        /// <summary>
        /// 태그 명칭
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 태그 설명
        /// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// 태그 종류
        /// </summary>
        public TagKind Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        /// <summary>
        /// 주소
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// 데이터 타입 명칭
        /// </summary>
        public string DataTypeName
        {
            get { return dataTypeName; }
            set { dataTypeName = value; }
        }

        /// <summary>
        /// 길이
        /// </summary>
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// 단위
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// 그룹
        /// </summary>
        public string Group
        {
            get { return group; }
            set { group = value; }
        }

        /// <summary>
        /// 식별자
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 장치 명칭 (통신 포트)
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// 라이브러리 명칭
        /// </summary>
        public string LibName { get; set; } = string.Empty;

        /// <summary>
        /// 통신 파라미터
        /// </summary>
        public string Parameter { get; set; } = string.Empty;

        /// <summary>
        /// 통신 옵션
        /// </summary>
        public string Option { get; set; } = string.Empty;

        /// <summary>
        /// 모니터 주기
        /// </summary>
        public int MonitorInterval { get; set; }

        /// <summary>
        /// 서버 포트
        /// </summary>
        public string Port { get; set; } = string.Empty;

        /// <summary>
        /// 애드인 명칭
        /// </summary>
        public string AddinName { get; set; } = string.Empty;

        /// <summary>
        /// 표시 명칭
        /// </summary>
        public string DisplayName { get; set; } = string.Empty;

        /// <summary>
        /// 식
        /// </summary>
        public string Expression { get; set; } = string.Empty;

        /// <summary>
        /// 애드인 파라미터
        /// </summary>
        public string Parameters { get; set; } = string.Empty;

        /// <summary>
        /// 순서
        /// </summary>
        public int Order { get; set; }

        #endregion

        #region ▶ 메서드

        #region # 객체 복사
        /// <summary>
        /// 태그 정의를 복사
        /// </summary>
        /// <returns>태그 정의</returns>
        public TagDefinition Clone()
        {
            // Copies field by field. Every field is a string, an int or an enum, so later changes
            // to the clone's properties never reach the original. A field of a mutable reference
            // type added later would need its own copy here.
            TagDefinition result = new TagDefinition();
            result.Name = Name;
            result.Comment = Comment;
            result.Kind = Kind;
            result.Address = Address;
            result.DataTypeName = DataTypeName;
            result.Length = Length;
            result.Unit = Unit;
            result.Group = Group;
            result.Id = Id;
            result.DeviceName = DeviceName;
            result.LibName = LibName;
            result.Parameter = Parameter;
            result.Option = Option;
            result.MonitorInterval = MonitorInterval;
            result.Port = Port;
            result.AddinName = AddinName;
            result.DisplayName = DisplayName;
            result.Expression = Expression;
            result.Parameters = Parameters;
            result.Order = Order;

            return result;
        }
        #endregion

        #endregion
    }
}
